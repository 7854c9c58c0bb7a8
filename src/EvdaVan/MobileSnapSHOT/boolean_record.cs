/*
 * Loads boolean settings from an XML document held in a memory stream. The stream is read from its
 * start; a null stream or empty text leaves the fields unchanged. no_photo is read directly, while
 * StripSegmentPlan goes through xmlHelper and falls back to false when absent.
 */
using UnityEngine;
using System.IO;
using System.Xml.Linq;

namespace EvdaVan.MobileSnapSHOT
{
    public struct boolean_record
    {
        private bool no_photo;
        public bool chaining;
        public bool StripSegmentPlan;
        public bool show_flown_PSU;

        public bool photoTicksShow
        {
            get
            {
                // Photo ticks show exactly when no_photo is false.
                return !no_photo;
            }
        }

        public void loadFromFile()
        {
            if (ConfigurationFilesLoader.TcpFileRequester_Instance.BoolMemoryStream == null)
            {
                return;
            }

            // Rewinds first, because the stream may have been read or written before and would
            // otherwise yield nothing.
            ConfigurationFilesLoader.TcpFileRequester_Instance.BoolMemoryStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(ConfigurationFilesLoader.TcpFileRequester_Instance.BoolMemoryStream);
            string content = reader.ReadToEnd();

            if (string.IsNullOrEmpty(content))
            {
                Debug.Log("Bool MemoryStream is Empty!");
                return;
            }

            XElement root = XElement.Parse(content);
            // The no_photo element is read without a fallback, so it must be present, unlike
            // StripSegmentPlan below.
            no_photo = bool.Parse(root.Element("no_photo").Value);
            StripSegmentPlan = bool.Parse(xmlHelper.getElementValue(root, "StripSegmentPlan", "false"));

            Debug.Log("boolean_record.loadFromFile(): no_photo: " + no_photo);
        }
    }

    public class xmlHelper
    {
        /// <summary>
        /// Returns the named child element's text, or defaultValue when no such child exists; an
        /// empty element yields an empty string, not the default.
        /// </summary>
        public static string getElementValue(XElement xmlTree, string elementName, string defaultValue)
        {
            XElement element = xmlTree.Element(elementName);
            string value;
            if (element != null)
            {
                value = element.Value;
            }
            else
            {
                value = defaultValue;
            }
            return value;
        }
    }
}
