/*
 * Holds the program's settings and saves them as XML in a file next to the executable. Load reads
 * that file when it exists and falls back to a new default instance on any failure, so callers
 * always get a usable object. Store writes the current instance back to the same path. The two
 * output paths marked XmlIgnore are never saved, so they start empty after every Load.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace Gpx2Crs
{
    public class Config
    {        
        /// <summary>
        /// Built by swapping the executable's extension for "config", e.g. C:\Apps\Gpx2Crs.exe
        /// gives C:\Apps\Gpx2Crs.config; Load and Store both use it.
        /// </summary>
        static string _configPath = Path.ChangeExtension( Application.ExecutablePath, "config" );


        [XmlElement]
        public string GpxFileIn = "";
        /// <summary>
        /// Output paths are kept out of the XML, so each run starts with them empty.
        /// </summary>
        [XmlIgnore]
        public string CrsFileOut = "";
        [XmlIgnore]
        public string GpxFileOut = "";
        [XmlElement]
        public string CrsFileIn = "";

        [XmlElement]
        public string GpxFileInHst = "";
        [XmlElement]
        public string HstFileOut = "";

        [XmlElement]
        public SpeedOption SpeedOption = SpeedOption.AdjustTime;
        [XmlElement]
        public decimal Speed = 4.1666666666666666666666666667m;
        [XmlElement]
        public decimal SpeedPercentage = 100.0m;
        [XmlElement]
        public decimal TurnAngle = 60.0m;
        [XmlElement]
        public decimal SummitAscent = new decimal(20);
        [XmlElement]
        public decimal SummitDescent = new decimal(20);
        [XmlElement]
        public decimal ValleyDescent = new decimal(20);
        [XmlElement]
        public decimal ValleyAscent = new decimal(20);
        [XmlElement]
        public decimal MaximumPointDistance = new decimal(30);
        [XmlElement]
        public ActivityType ActivityType = ActivityType.Biking;
         /// <summary>
         /// This default is taken when the instance is created; a value stored in the file replaces
         /// it on Load.
         /// </summary>
         [XmlElement]
        public DateTime StartAt = DateTime.Now;

        [XmlElement]
        public decimal SpeedHST = 4.1666666666666666666666666667m;

        [XmlElement]
        public bool Reverse = false;
        [XmlElement]
        public SpeedUnit SpeedUnit = SpeedUnit.KmPerHour;
        [XmlElement]
        public bool CreateTurns = false;
        [XmlElement]
        public Unit HeightUnit = Unit.Automatic;
        [XmlElement]
        public bool CreateSummits = false;
        [XmlElement]
        public bool CreateValleys = false;
        [XmlElement]
        public bool InterpolateTrack = false;
        [XmlElement]
        public Unit DistanceUnit = Unit.Automatic;

        [XmlElement]
        public SpeedUnit SpeedUnitHST = SpeedUnit.KmPerHour;

        /// <summary>
        /// Never returns null: a missing file, a parse error or a non-Config result all end in a
        /// default instance.
        /// </summary>
        public static Config Load()
        {
            Config ret = null;
            
            if(File.Exists(_configPath))
            {
                StreamReader sr = null;

                try
                {
                    sr = new StreamReader(_configPath);
                    XmlSerializer serializer = new XmlSerializer(typeof(Config));
                    // Elements absent from the file keep the field defaults set above.
                    ret = serializer.Deserialize(sr) as Config;
                }
                catch
                {
                    // do nuttin'
                }
                finally
                {
                    // Closing in finally releases the file even when deserialization throws.
                    if(sr != null) sr.Close();
                }                
            }

            // load defaults
            if(ret == null) ret = new Config();


            return ret;
        }

        /// <summary>
        /// Serializes every field not marked XmlIgnore, replacing any existing file; exceptions are
        /// caught here, so callers get no error.
        /// </summary>
        public void Store()
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(_configPath);
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                serializer.Serialize(sw, this);
            }
            catch
            {
                //do nuttin
            }
            finally
            {
                if(sw != null) sw.Close();
            }
        }
    }
}
