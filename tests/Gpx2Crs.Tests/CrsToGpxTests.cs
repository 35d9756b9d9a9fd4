/*
 * Tests the course-to-GPX side of the form by driving its controls directly: setting the input
 * path fills the course list, ticking rows picks the courses, and clicking the button writes the
 * GPX file. Crs holds three courses: "Three" in the folder "Sub", and "One" and "Two" at the top
 * level. The GPX output is checked two ways: as plain XML for its namespace and version, and by
 * reading it back through GpxReader and converting it to a course again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static Gpx2Crs.Tests.TestSupport;

namespace Gpx2Crs.Tests
{
    public class CrsToGpxTests
    {
        /// <summary>
        /// Builds one Course element with one trackpoint per heart rate, spaced 20 s apart.
        /// Latitudes are built as text, so point ii gets 50.00ii (50.000, 50.001, 50.002) and
        /// altitude 100 + ii. The lap's seconds and metres are whatever the caller passes and are
        /// not derived from the points.
        /// </summary>
        static string Course(string name, int seconds, int meters, string extra, params int[] heartRates)
        {
            string points = "";
            for (int ii = 0; ii < heartRates.Length; ii++)
                points += string.Format("<Trackpoint><Time>2026-05-01T10:00:{0:00}Z</Time><Position><LatitudeDegrees>50.00{1}</LatitudeDegrees>"
                    + "<LongitudeDegrees>8</LongitudeDegrees></Position><AltitudeMeters>{2}</AltitudeMeters><DistanceMeters>0</DistanceMeters>"
                    + "<HeartRateBpm>{3}</HeartRateBpm><SensorState>Absent</SensorState></Trackpoint>", ii * 20, ii, 100 + ii, heartRates[ii]);
            return "<Course><Name>" + name + "</Name><Lap><TotalTimeSeconds>" + seconds + "</TotalTimeSeconds><DistanceMeters>" + meters
                + "</DistanceMeters><Intensity>Active</Intensity></Lap><Track>" + points + "</Track>" + extra + "</Course>";
        }

        // a course file as Training Center writes it: a course point of a type this program never writes, a course in a sub-folder
        static readonly string Crs = "<TrainingCenterDatabase xmlns=\"http://www.garmin.com/xmlschemas/TrainingCenterDatabase/v1\"><Courses><CourseFolder Name=\"Courses\">"
            + "<Folder Name=\"Sub\">" + Course("Three", 90, 1500, "", 90, 95, 99) + "</Folder>"
            + Course("One", 60, 500, "<CoursePoint><Name>Aid</Name><Time>2026-05-01T10:00:00Z</Time><Position><LatitudeDegrees>50</LatitudeDegrees>"
                + "<LongitudeDegrees>8</LongitudeDegrees></Position><PointType>First Aid</PointType></CoursePoint>", 120, 142)
            + Course("Two", 30, 250, "", 80, 81)
            + "</CourseFolder></Courses></TrainingCenterDatabase>";

        [Fact]
        public void ChoosingTheCrsFileListsTheCoursesOfEveryFolder()
        {
            MainForm form = StartForm();
            form.textBoxCrsIn.Text = TempFile("in.crs", Crs);

            // Flattens each list row into its sub-item texts so a whole row can be compared in one
            // assert.
            string[][] rows = form.listViewCourses.Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray();
            // Columns are name, folder path, point count, lap time as hh:mm:ss and lap distance in
            // kilometres with two decimals, so 500 m shows as "0.50". Top-level courses come
            // before the sub-folder course even though "Three" comes first in the file.
            Assert.Equal(new[] { "One", "", "2", "00:01:00", "0.50" }, rows[0]);
            Assert.Equal(new[] { "Two", "", "2", "00:00:30", "0.25" }, rows[1]);
            Assert.Equal(new[] { "Three", "Sub\\", "3", "00:01:30", "1.50" }, rows[2]);
            Assert.Equal(3, rows.Length);
        }

        [Fact]
        public void TickedCoursesAreWrittenAsGpxTracksThatConvertBack()
        {
            MainForm form = StartForm();
            form.textBoxCrsIn.Text = TempFile("in.crs", Crs);
            // Rows 0 and 2 are "One" and "Three", following the list order asserted in the test
            // above.
            form.listViewCourses.Items[0].Checked = true;
            form.listViewCourses.Items[2].Checked = true;
            form.textBoxGpxOut.Text = TempFile("out.gpx", null);
            form.buttonConvertToGpx.PerformClick();

            XmlDocument doc = new XmlDocument();
            doc.Load(form.textBoxGpxOut.Text);
            Assert.Equal("http://www.topografix.com/GPX/1/1", doc.DocumentElement.NamespaceURI);
            Assert.Equal("1.1", doc.DocumentElement.GetAttribute("version"));

            gpxType gpx = GpxReader.ReadGpx(form.textBoxGpxOut.Text);
            Assert.Equal(new[] { "One", "Three" }, gpx.trk.Select(t => t.name).ToArray());
            wptType[] points = gpx.trk[1].trkseg[0].trkpt;
            byte heartRate;
            // Point 2 of "Three" should keep its heart rate (99), latitude (50.002), altitude (100
            // + 2) and time (2 × 20 s = 10:00:40).
            Assert.True(HeartRateSupport.GetHeartRate(points[2].extensions, out heartRate));
            Assert.Equal(99, heartRate);
            Assert.Equal(50.002m, points[2].lat);
            Assert.Equal(102m, points[2].ele);
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 40, DateTimeKind.Utc), points[2].time.ToUniversalTime());

            form.radioOriginalTime.Checked = true;
            Course_t[] courses = ConvertGpx(form, File.ReadAllText(form.textBoxGpxOut.Text)).Courses.CourseFolder.Course;
            Assert.Equal(new[] { "One", "Three" }, courses.Select(c => c.Name).ToArray());
            Assert.Equal(new byte[] { 90, 95, 99 }, courses[1].Track[0].Trackpoint.Select(p => p.HeartRateBpm).ToArray());
            // With original time, the lap time comes from the point times, 0 s to 40 s, and not
            // from the 90 s lap in the source file.
            Assert.Equal(40, courses[1].Lap[0].TotalTimeSeconds);
        }

        [Fact]
        public void AMissingCrsFileListsNothingAndWritesNothing()
        {
            MainForm form = StartForm();
            form.textBoxCrsIn.Text = TempFile("in.crs", Crs);
            // The second path is given no content, so it names no file. Loading it must also clear
            // the courses listed from the first file.
            form.textBoxCrsIn.Text = TempFile("missing.crs", null);
            Assert.Empty(form.listViewCourses.Items);

            form.textBoxGpxOut.Text = TempFile("out.gpx", null);
            form.buttonConvertToGpx.PerformClick();
            Assert.False(File.Exists(form.textBoxGpxOut.Text));
        }
    }
}
