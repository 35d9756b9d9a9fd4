/*
 * Converts a heart rate to and from the XML extension block of a GPX track point. One method wraps
 * a byte in a namespaced TrackPointExtension element. The other scans the extension elements for
 * an hr node and parses it.
 */
using System.Xml;

namespace Gpx2Crs
{
    public static class HeartRateSupport
    {
        const string TrackPointExtensionNamespace = "http://www.garmin.com/xmlschemas/TrackPointExtension/v1";

        // the heart rate as Garmin writes it: <gpxtpx:TrackPointExtension><gpxtpx:hr>142</gpxtpx:hr></gpxtpx:TrackPointExtension>
        public static extensionsType CreateHeartRateExtention(byte heartRate)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement trackPointExtension = doc.CreateElement("gpxtpx", "TrackPointExtension", TrackPointExtensionNamespace);
            XmlElement hr = doc.CreateElement("gpxtpx", "hr", TrackPointExtensionNamespace);
            hr.InnerText = heartRate.ToString();
            trackPointExtension.AppendChild(hr);

            extensionsType extensions = new extensionsType();
            extensions.Any = new XmlElement[] { trackPointExtension };
            return extensions;
        }

        public static bool GetHeartRate(extensionsType extensions, out byte heartRate)
        {
            heartRate = 0;
            if (extensions == null || extensions.Any == null)
                return false;

            foreach (XmlElement element in extensions.Any)
            {
                // Matching on local-name() ignores prefix and namespace, so hr is found whether it
                // is the element itself or nested at any depth.
                XmlNode hr = element.SelectSingleNode("descendant-or-self::*[local-name()='hr']");
                // Text above 255 or non-numeric fails the parse and the search moves to the next
                // element; the first value that parses wins.
                if (hr != null && byte.TryParse(hr.InnerText.Trim(), out heartRate))
                    return true;
            }

            return false;
        }
    }
}
