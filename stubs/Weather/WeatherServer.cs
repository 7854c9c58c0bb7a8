// Stand-in for the weather web service that src/EvdaVan/MobileSnapSHOT/Weather.cs calls; it
// answers from a local data file instead of the real service.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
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
    /// service sends, taking every value from CSV files whose headers name the XML elements.
    /// </summary>
    public class WeatherServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string[] columns;
        private readonly Dictionary<string, string[]> rows =
            new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly string[] forecastColumns;
        private readonly List<string[]> forecastRows;

        /// <summary>
        /// Loads the data file (first column the location, the others current_condition elements)
        /// and forecast.csv beside it (location, date, then the elements of the day's one hourly
        /// entry), and starts listening on 127.0.0.1:port at once.
        /// </summary>
        public WeatherServer(int port, string dataFile)
        {
            foreach (string[] row in ReadTable(dataFile, out columns))
            {
                rows[row[0]] = row;
            }
            forecastRows = ReadTable(Path.Combine(Path.GetDirectoryName(dataFile), "forecast.csv"), out forecastColumns);

            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The rows of a CSV file under its header, blank lines left out.
        /// </summary>
        private static List<string[]> ReadTable(string file, out string[] header)
        {
            string[] lines = File.ReadAllLines(file);
            header = lines[0].Split(',');
            return lines.Skip(1).Where(line => line.Trim().Length > 0).Select(line => line.Split(',')).ToList();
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
                    NameValueCollection query = HttpUtility.ParseQueryString(target.Substring(target.IndexOf('?') + 1));
                    int days;
                    int.TryParse(query["num_of_days"], out days);
                    byte[] body = Encoding.UTF8.GetBytes(Answer(query["q"] ?? "", days));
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
        /// Builds the XML reply for a location: its current conditions and up to that many forecast
        /// days, or the service's error message when the data file does not hold it.
        /// </summary>
        private string Answer(string location, int days)
        {
            string[] row;
            if (!rows.TryGetValue(location, out row))
            {
                return new XElement("data",
                    new XElement("error",
                        new XElement("msg", "Unable to find any matching weather location to the query submitted!")))
                    .ToString(SaveOptions.DisableFormatting);
            }

            XElement data = new XElement("data",
                new XElement("request",
                    new XElement("type", "City"),
                    new XElement("query", row[0])),
                RowElement("current_condition", columns, row, 1));
            foreach (string[] day in forecastRows.Where(day => string.Equals(day[0], row[0], StringComparison.OrdinalIgnoreCase)).Take(days))
            {
                data.Add(new XElement("weather", new XElement("date", day[1]), RowElement("hourly", forecastColumns, day, 2)));
            }
            return data.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// An element holding one child a column, from the given column on, named by the header.
        /// </summary>
        private static XElement RowElement(string name, string[] header, string[] row, int first)
        {
            XElement element = new XElement(name);
            for (int i = first; i < header.Length && i < row.Length; i++)
            {
                element.Add(new XElement(header[i], row[i]));
            }
            return element;
        }
    }
}
