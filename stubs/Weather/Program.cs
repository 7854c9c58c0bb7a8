// Stand-in for the weather web service that src/EvdaVan/MobileSnapSHOT/Weather.cs calls; run it and point the program at it with http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Threading;

namespace Stubs.Weather
{
    /// <summary>
    /// Runs a WeatherServer on the port given as the first argument, with the data file beside the
    /// program, until the process is killed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints a usage line and returns 2 when the port is missing or not a number.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WeatherStandIn PORT");
                return 2;
            }

            string dataFile = Path.Combine(AppContext.BaseDirectory, "observations.csv");
            using (WeatherServer server = new WeatherServer(port, dataFile))
            {
                Console.WriteLine("Weather stand-in listening on http://127.0.0.1:" + port + "/ (data: " + dataFile + ")");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
