/*
 * Fetches weather from a web service as XML and maps it into Conditions objects:
 * GetCurrentConditions returns one, and Get7DayForecast returns a list with one per day. Each
 * public method builds a query string, opens the response with WebClient, and hands a StreamReader
 * to a private parser. The parser loads the whole text into an XmlDocument and copies chosen
 * element texts into string fields. Any field the parser never reaches keeps its default "No
 * Data", and each call blocks until the response has been read.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml;

namespace EvdaVan.MobileSnapSHOT
{
#region Class Definitions For User Interface

[Serializable]
public class Conditions
{
    public string City = "No Data";
    /// <summary>
    /// Date and CurrentTime are filled when the object is built. The current-conditions parser
    /// never overwrites them, so they hold the local time of parsing, while the forecast parser
    /// replaces Date with the day's date from the XML. City is never set in this file.
    /// </summary>
    public string Date = DateTime.Now.Date.ToString();
    public string CurrentTime = DateTime.Now.TimeOfDay.ToString();
    public string TempC = "No Data";
    public string TempF = "No Data";
    public string FeelsLikeC = "No Data";
    public string FeelsLikeF = "No Data";
    public string Description = "No Data";
    public string WeatherIconURL = "No Data";
    public string Precipitation = "No Data";
    public string Humidity = "No Data";
    public string WindSpeedMPH = "No Data";
    public string WindSpeedKmPH = "No Data";
    public string WindDegree = "No Data";
    public string WindDirection = "No Data";
    public string Visiblity = "No Data";
    public string Pressure = "No Data";
    public string CloudCover = "No Data";
    public string WeatherCode = "No Data";
}

#endregion

public static class Weather
{
    /// <summary>
    /// OpenRead throws on network errors; only parsing errors are caught.
    /// </summary>
    public static Conditions GetCurrentConditions(string location)
    {
        // One day is requested, and the parser reads only the current_condition element, not the
        // day entries.
        int numberOfDays = 1;
        string key = "YOUR_WEATHER_API_KEY";
        string url = "http://api.worldweatheronline.com/free/v2/weather.ashx?";

        // The location is escaped, so spaces or commas in it cannot break the query. The day count
        // is appended as text, giving num_of_days=1.
        string urlString = url + "q=" + Uri.EscapeDataString(location) + "&num_of_days=" + numberOfDays + "&key=" + key;

        using WebClient webClient = new WebClient();
        using Stream strm = webClient.OpenRead(urlString);
        using StreamReader sr = new StreamReader(strm);

        // The using declarations dispose the reader, the stream and the client in reverse order
        // when the method returns, after the parser has read the whole response.
        return processWorldOnlineWeatherCurrentConditonsXmlData(sr);
    }
    /// <summary>
    /// Asks for 7 days, each as one 24-hour entry (tp=24), and gives one Conditions a day.
    /// </summary>
    public static List<Conditions> Get7DayForecast(string location)
    {
        int numberOfDays = 7;
        string key = "YOUR_WEATHER_API_KEY";
        string url = "http://api.worldweatheronline.com/free/v2/weather.ashx?";

        // tp=24 asks for one entry per 24 hours, which is why the parser takes a single hourly
        // node under each day.
        string urlString = url + "q=" + Uri.EscapeDataString(location) + "&num_of_days=" + numberOfDays + "&tp=24&key=" + key;

        using WebClient webClient = new WebClient();
        using Stream strm = webClient.OpenRead(urlString);
        using StreamReader sr = new StreamReader(strm);

        return processWorldOnlineWeather7DayForecastXmlData(sr);
    }

    private static Conditions processWorldOnlineWeatherCurrentConditonsXmlData(StreamReader xmlData)
    {
        Conditions curCondition = new Conditions();

        try
        {
            string s = xmlData.ReadToEnd();
            XmlDocument xmlDocx = new XmlDocument();
            // With XmlResolver set to null, the document does not fetch external resources such as
            // a DTD while loading.
            xmlDocx.XmlResolver = null;
            xmlDocx.LoadXml(s);

            // Get Request Info
            XmlNodeList nodes = xmlDocx.SelectNodes("data/request");
            foreach (XmlNode node in nodes)
            {
                
                string type = node["type"].InnerText;
                string query = node["query"].InnerText;
            }



            XmlNodeList conditionNodes = xmlDocx.SelectNodes("data/current_condition");
            
            // If there are several current_condition nodes, each one overwrites the same object,
            // so the last one wins.
            foreach (XmlNode node in conditionNodes)
            {

                // A missing element makes the indexer return null, and the InnerText access then
                // throws. The catch below returns the object with the fields set so far, and "No
                // Data" in the rest.
                curCondition.TempC = node["temp_C"].InnerText;
                curCondition.TempF = node["temp_F"].InnerText;
                curCondition.FeelsLikeC = node["FeelsLikeC"].InnerText;
                curCondition.FeelsLikeF = node["FeelsLikeF"].InnerText;
                curCondition.WeatherCode = node["weatherCode"].InnerText;
                curCondition.WeatherIconURL = node["weatherIconUrl"].InnerText;
                // InnerText joins the text of all child nodes, so a description nested in a child
                // element of weatherDesc still comes through.
                curCondition.Description = node["weatherDesc"].InnerText;
                curCondition.WindSpeedMPH = node["windspeedMiles"].InnerText;
                curCondition.WindSpeedKmPH = node["windspeedKmph"].InnerText;
                curCondition.WindDegree = node["winddirDegree"].InnerText;
                curCondition.WindDirection = node["winddir16Point"].InnerText;
                curCondition.Precipitation = node["precipMM"].InnerText;
                curCondition.Humidity = node["humidity"].InnerText;
                curCondition.Visiblity = node["visibility"].InnerText;
                curCondition.Pressure = node["pressure"].InnerText;
                curCondition.CloudCover = node["cloudcover"].InnerText;
                
            }
        }
        catch (Exception e)
        {e.ToString();}
        // Always returns an object, even when the XML could not be parsed.
        return curCondition;
    }

    private static List<Conditions> processWorldOnlineWeather7DayForecastXmlData(StreamReader xmlData)
    {

        List<Conditions> weatherList = new List<Conditions>();

        try
        {
            string s = xmlData.ReadToEnd();
            XmlDocument xmlDocx = new XmlDocument();
            xmlDocx.XmlResolver = null;
            xmlDocx.LoadXml(s);

            // Get Request Info

            XmlNodeList nodes = xmlDocx.SelectNodes("data/request");
            foreach (XmlNode node in nodes)
            {
                string type = node["type"].InnerText;
                string query = node["query"].InnerText;
            }

            // Each forecast day is a weather node with its date and one hourly entry for the day.
            XmlNodeList dayNodes = xmlDocx.SelectNodes("data/weather/hourly");
            // This path selects every hourly child of every weather node, in document order. With
            // more than one hourly entry per day, the list would hold several items with the same
            // Date.
            foreach (XmlNode node in dayNodes)
            {
                Conditions curCondition = new Conditions();
                // The date is read from the parent weather node, not from the hourly entry.
                curCondition.Date = node.ParentNode["date"].InnerText;
                // Element names differ from the current-condition parser (tempC here, temp_C
                // there).
                curCondition.TempC = node["tempC"].InnerText;
                curCondition.TempF = node["tempF"].InnerText;
                curCondition.FeelsLikeC = node["FeelsLikeC"].InnerText;
                curCondition.FeelsLikeF = node["FeelsLikeF"].InnerText;
                curCondition.WeatherCode = node["weatherCode"].InnerText;
                curCondition.WeatherIconURL = node["weatherIconUrl"].InnerText;
                curCondition.Description = node["weatherDesc"].InnerText;
                curCondition.WindSpeedMPH = node["windspeedMiles"].InnerText;
                curCondition.WindSpeedKmPH = node["windspeedKmph"].InnerText;
                curCondition.WindDegree = node["winddirDegree"].InnerText;
                curCondition.WindDirection = node["winddir16Point"].InnerText;
                curCondition.Precipitation = node["precipMM"].InnerText;
                curCondition.Humidity = node["humidity"].InnerText;
                curCondition.Visiblity = node["visibility"].InnerText;
                curCondition.Pressure = node["pressure"].InnerText;
                curCondition.CloudCover = node["cloudcover"].InnerText;
                // If parsing fails partway, the days already added are kept, and the catch returns
                // the shorter list.
                weatherList.Add(curCondition);
            }
        }
        catch (Exception e)
        {
            e.ToString();
        }
        // Returns an empty list, not null, when nothing could be parsed.
        return weatherList;
    }
}
}
