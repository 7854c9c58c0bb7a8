// Tests Weather.cs against the stand-in for the weather web service (stubs/Weather), reached
// through WebRequest.DefaultWebProxy so no request leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EvdaVan.MobileSnapSHOT;
using Stubs.Weather;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Weather.cs reads the values the stand-in serves from its data file.
    /// </summary>
    public class WeatherTests
    {
        /// <summary>
        /// Known locations give their own values, the forecast one entry a day, an unknown location "No Data".
        /// </summary>
        [Fact]
        public void ReadsConditionsFromTheStandIn()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string dataFile = Path.Combine(AppContext.BaseDirectory, "observations.csv");
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            using (WeatherServer server = new WeatherServer(port, dataFile))
            {
                try
                {
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

                    Conditions london = Weather.GetCurrentConditions("London");
                    Assert.Equal("12", london.TempC);
                    Assert.Equal("15", london.WindSpeedKmPH);
                    Assert.Equal("Partly Cloudy", london.Description);

                    Conditions oslo = Weather.GetCurrentConditions("oslo");
                    Assert.Equal("3", oslo.TempC);
                    Assert.Equal("21", oslo.WindSpeedKmPH);
                    Assert.Equal("Light rain", oslo.Description);

                    List<Conditions> forecast = Weather.Get7DayForecast("Paris");
                    Assert.Equal(7, forecast.Count);
                    Assert.Equal("2026-12-15", forecast[0].Date);
                    Assert.Equal("16", forecast[0].TempC);
                    Assert.Equal("Light rain", forecast[3].Description);

                    Conditions unknown = Weather.GetCurrentConditions("Atlantis");
                    Assert.Equal("No Data", unknown.TempC);
                    Assert.Equal("No Data", unknown.Description);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = oldProxy;
                }
            }
        }
    }
}
