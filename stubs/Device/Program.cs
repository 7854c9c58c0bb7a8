// Stands in for the photography device on the aircraft: run it, then type lines to send to the app.
using System;
using System.Threading;

namespace Stubs.Device
{
    /// <summary>
    /// Runs a DeviceServer: DeviceStandIn [port] [folder], by default port 5120 and the
    /// program's own folder.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Serves until killed, sending each line read from standard input to the app.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5120;
            string folder = args.Length > 1 ? args[1] : AppContext.BaseDirectory;
            DeviceServer server = new DeviceServer(port, folder);
            Console.WriteLine("Device stand-in listening on 127.0.0.1:" + port + ", serving files from " + folder);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                server.Send(line);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
