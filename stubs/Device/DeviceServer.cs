// Stands in for the photography device on the aircraft: a small TCP server the app can talk to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Device
{
    /// <summary>
    /// Listens on 127.0.0.1 like the device does. A connection whose first line starts with
    /// "file " is a file connection: it gets that file's bytes from the folder and is closed.
    /// Every other connection is a command connection: each line it sends is recorded and
    /// printed, and it receives the lines passed to Send.
    /// </summary>
    public class DeviceServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string folder;
        private readonly Thread acceptThread;
        private readonly object sync = new object();
        private readonly List<string> received = new List<string>();
        private readonly List<TcpClient> openConnections = new List<TcpClient>();
        private readonly List<TcpClient> commandConnections = new List<TcpClient>();
        private bool disposed;

        /// <summary>
        /// Starts listening on 127.0.0.1:port at once and serves files from folder.
        /// </summary>
        public DeviceServer(int port, string folder)
        {
            this.folder = folder;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            acceptThread = new Thread(AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        /// <summary>
        /// A copy of every command line received so far, in arrival order.
        /// </summary>
        public List<string> Received
        {
            get
            {
                lock (sync)
                {
                    return new List<string>(received);
                }
            }
        }

        /// <summary>
        /// Writes line + "\n" to every open connection that is not a file connection.
        /// </summary>
        public void Send(string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
            lock (sync)
            {
                foreach (TcpClient client in commandConnections)
                {
                    try
                    {
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                    {
                        // The app has gone; its reader thread removes the connection.
                    }
                }
            }
        }

        /// <summary>
        /// Stops listening and closes every connection, so the port is free again.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
                listener.Stop();
                foreach (TcpClient client in openConnections)
                {
                    client.Close();
                }
                openConnections.Clear();
                commandConnections.Clear();
            }
            acceptThread.Join(1000);
        }

        /// <summary>
        /// Accepts connections until the listener stops, serving each on its own thread.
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
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                lock (sync)
                {
                    if (disposed)
                    {
                        client.Close();
                        return;
                    }
                    openConnections.Add(client);
                    commandConnections.Add(client);
                }
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Reads the connection's lines: a first line "file name" gets the file sent back,
        /// otherwise every line is a command line.
        /// </summary>
        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                string line = reader.ReadLine();
                if (line != null && line.StartsWith("file ", StringComparison.Ordinal))
                {
                    lock (sync)
                    {
                        commandConnections.Remove(client);
                    }
                    SendFile(stream, line.Substring(5).Trim());
                    client.Client.Shutdown(SocketShutdown.Send);
                    return;
                }
                while (line != null)
                {
                    lock (sync)
                    {
                        received.Add(line);
                        Console.WriteLine(line);
                    }
                    line = reader.ReadLine();
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException || e is InvalidOperationException)
            {
                // The connection was closed by the app or by Dispose.
            }
            finally
            {
                lock (sync)
                {
                    commandConnections.Remove(client);
                    openConnections.Remove(client);
                }
                client.Close();
            }
        }

        /// <summary>
        /// Writes the bytes of that file of the folder; a file it lacks sends nothing.
        /// </summary>
        private void SendFile(NetworkStream stream, string name)
        {
            string path = Path.Combine(folder, Path.GetFileName(name));
            if (!File.Exists(path))
            {
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
