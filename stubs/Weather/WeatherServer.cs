// Stand-in for the weather web service that src/EvdaVan/MobileSnapSHOT/Weather.cs calls; it
// answers from a local data file instead of the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace Stubs.Weather
{
    /// <summary>
    /// A minimal HTTP server on 127.0.0.1 that answers weather.ashx requests with the XML the real
    /// service sends, taking every value from a CSV file whose header names the XML elements.
    /// </summary>
    public class WeatherServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string[] columns;
        private readonly Dictionary<string, string[]> rows =
            new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loads the data file (first column the location, the others current_condition elements)
        /// and starts listening on 127.0.0.1:port at once.
        /// </summary>
        public WeatherServer(int port, string dataFile)
        {
            string[] lines = File.ReadAllLines(dataFile);
            columns = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] row = lines[i].Split(',');
                rows[row[0]] = row;
            }

            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Stops listening; connections already accepted are still answered.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
        }

        /// <summary>
        /// Accepts connections until the listener is stopped, answering each on the thread pool.
        /// </summary>
        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(client));
            }
        }

        /// <summary>
        /// Reads the request line and headers, then writes one response and closes the connection.
        /// </summary>
        private void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    if (requestLine == null)
                    {
                        return;
                    }
                    string header = reader.ReadLine();
                    while (!string.IsNullOrEmpty(header))
                    {
                        header = reader.ReadLine();
                    }

                    string[] parts = requestLine.Split(' ');
                    string target = parts.Length > 1 ? parts[1] : "/";
                    string location = HttpUtility.ParseQueryString(target.Substring(target.IndexOf('?') + 1))["q"];
                    byte[] body = Encoding.UTF8.GetBytes(Answer(location ?? ""));
                    string head = "HTTP/1.1 200 OK\r\n"
                        + "Content-Type: text/xml; charset=utf-8\r\n"
                        + "Content-Length: " + body.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Builds the XML reply for a location: its current conditions, or the service's error
        /// message when the data file does not hold it.
        /// </summary>
        private string Answer(string location)
        {
            string[] row;
            if (!rows.TryGetValue(location, out row))
            {
                return new XElement("data",
                    new XElement("error",
                        new XElement("msg", "Unable to find any matching weather location to the query submitted!")))
                    .ToString(SaveOptions.DisableFormatting);
            }

            XElement condition = new XElement("current_condition");
            for (int i = 1; i < columns.Length && i < row.Length; i++)
            {
                condition.Add(new XElement(columns[i], row[i]));
            }
            return new XElement("data",
                new XElement("request",
                    new XElement("type", "City"),
                    new XElement("query", row[0])),
                condition)
                .ToString(SaveOptions.DisableFormatting);
        }
    }
}
