/*
 * Helpers that write small GPX inputs into fresh temporary folders, run them through the main
 * window's CRS conversion and read the result back with XmlSerializer. Tests run one at a time
 * because all share Program.MainFrm and the application's config file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gpx2Crs.Tests
{
    // starts the main window as Program.Main does, with the settings' defaults, and makes the files the tests read
    static class TestSupport
    {
        public static MainForm StartForm()
        {
            // Removing the .config next to the executable is what gives the defaults; without it a
            // prior test's saved values would leak in.
            File.Delete(Path.ChangeExtension(Application.ExecutablePath, "config"));
            Program.MainFrm = new MainForm();
            Program.MainFrm.Show();
            return Program.MainFrm;
        }

        public static string TempFile(string name, string content)
        {
            // A new GUID folder per call lets files keep fixed names like in.gpx without clashing.
            string dir = Path.Combine(Path.GetTempPath(), "Gpx2Crs.Tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            // Null content creates only the folder, leaving the output path for the conversion to
            // write.
            if (content != null)
                File.WriteAllText(path, content);
            return path;
        }

        public static string Gpx(string body)
        {
            return "<gpx xmlns=\"http://www.topografix.com/GPX/1/1\" version=\"1.1\" creator=\"test\">" + body + "</gpx>";
        }

        public static string Point(string element, double lat, double lon, double ele, int seconds, string extensions = "")
        {
            // Invariant culture keeps decimal points in lat and lon; seconds offset one fixed
            // start time, so 90 adds 1:30 to it.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "<{0} lat=\"{1}\" lon=\"{2}\"><ele>{3}</ele><time>{4:yyyy-MM-ddTHH:mm:ss}Z</time>{5}</{0}>",
                element, lat, lon, ele, new DateTime(2026, 5, 1, 10, 0, 0).AddSeconds(seconds), extensions);
        }

        public static string HeartRate(int hr)
        {
            return "<extensions><gpxtpx:TrackPointExtension xmlns:gpxtpx=\"http://www.garmin.com/xmlschemas/TrackPointExtension/v1\">"
                + "<gpxtpx:hr>" + hr + "</gpxtpx:hr></gpxtpx:TrackPointExtension></extensions>";
        }

        // converts through the window's GPX-to-CRS part with the options set on the form
        public static TrainingCenterDatabase_t ConvertGpx(MainForm form, string gpx)
        {
            form.textBoxGpxIn.Text = TempFile("in.gpx", gpx);
            form.textBoxCrsOut.Text = TempFile("out.crs", null);
            form.buttonConvertToCrs.PerformClick();
            return ReadCrs(form.textBoxCrsOut.Text);
        }

        public static TrainingCenterDatabase_t ReadCrs(string path)
        {
            // The using block closes the file even if deserialization throws.
            using (StreamReader sr = new StreamReader(path))
                return (TrainingCenterDatabase_t)new XmlSerializer(typeof(TrainingCenterDatabase_t)).Deserialize(sr);
        }
    }
}
