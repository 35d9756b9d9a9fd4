/*
 * Tests the GPX-to-course side by converting small GPX documents built from Point, Gpx and Track
 * and inspecting the TrainingCenterDatabase_t that results. Each test sets only the form controls
 * it is about, then checks distances, times, names and generated course points. Points step north
 * by 0.001 degree of latitude, so distances come out as multiples of Step.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Gpx2Crs.Tests.TestSupport;

namespace Gpx2Crs.Tests
{
    public class GpxToCrsTests
    {
        // 0.001 degree of latitude is 0.06 nautical miles
        const double Step = 0.06 * 1852;

        /// <summary>
        /// Each point is at longitude 8 and altitude 100, with a time ii × 20 s after the first
        /// point.
        /// </summary>
        static string Track(string name, params double[] latitudes)
        {
            string points = "";
            for (int ii = 0; ii < latitudes.Length; ii++)
                points += Point("trkpt", latitudes[ii], 8, 100, ii * 20);
            return "<trk><name>" + name + "</name><trkseg>" + points + "</trkseg></trk>";
        }

        [Fact]
        public void TracksAndRoutesBecomeCoursesTimedByTheFixedSpeed()
        {
            MainForm form = StartForm();
            // At 36 the expected times equal distance divided by 10, so 2 × Step = 222.24 m takes
            // 22.224 s.
            form.numericSpeed.Value = 36;
            TrainingCenterDatabase_t crs = ConvertGpx(form, Gpx(
                "<trk><name>A track with a long name</name><trkseg>" + Point("trkpt", 50, 8, 100, 0)
                + Point("trkpt", 50.001, 8, 100, 20, HeartRate(142)) + Point("trkpt", 50.002, 8, 100, 40) + "</trkseg></trk>"
                + Track("Two", 51, 51.001)
                + "<rte><name>Route</name>" + Point("rtept", 52, 6, 0, 0) + Point("rtept", 52.001, 6, 0, 0) + "</rte>"));

            Course_t[] courses = crs.Courses.CourseFolder.Course;
            // The long track name is cut to its first 15 characters. The route becomes a course
            // just as the tracks do.
            Assert.Equal(new[] { "A track with a ", "Two", "Route" }, courses.Select(c => c.Name));
            Assert.Equal(new[] { 3, 2, 2 }, courses.Select(c => c.Track[0].Trackpoint.Length));

            Trackpoint_t[] points = courses[0].Track[0].Trackpoint;
            Assert.Equal(2 * Step, points[2].DistanceMeters, 3);
            Assert.Equal(2 * Step, courses[0].Lap[0].DistanceMeters, 3);
            Assert.Equal(2 * Step / 10, (points[2].Time - points[0].Time).TotalSeconds, 2);
            Assert.Equal(2 * Step / 10, courses[0].Lap[0].TotalTimeSeconds, 2);
            Assert.Equal(142, points[1].HeartRateBpm);
            // The route's two points are 0.001 degree apart, so its lap is one Step (111.12 m)
            // even though its points have no times.
            Assert.Equal(Step, courses[2].Lap[0].DistanceMeters, 3);
        }

        [Theory]
        [InlineData(" xmlns=\"http://www.topografix.com/GPX/1/1\"")]
        [InlineData(" xmlns=\"http://www.topografix.com/GPX/1/0\"")]
        [InlineData("")]
        public void Gpx11Gpx10AndGpxWithoutNamespaceAreRead(string xmlns)
        {
            StartForm();
            // The extra speed element on the first point must not stop the rest of the point from
            // being read.
            string points = Point("trkpt", 50, 8, 100, 0).Replace("</time>", "</time><speed>3.2</speed>") + Point("trkpt", 50.001, 8.5, 120, 20);
            gpxType gpx = GpxReader.ReadGpx(TempFile("in.gpx",
                "<gpx" + xmlns + " version=\"1.0\" creator=\"test\"><trk><name>Read</name><trkseg>" + points + "</trkseg></trk></gpx>"));

            wptType[] read = gpx.trk[0].trkseg[0].trkpt;
            Assert.Equal("Read", gpx.trk[0].name);
            Assert.Equal(2, read.Length);
            Assert.Equal(8.5m, read[1].lon);
            Assert.Equal(120m, read[1].ele);
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 20, DateTimeKind.Utc), read[1].time.ToUniversalTime());
        }

        [Fact]
        public void TurnsBeyondTheTurnAngleGetRightAndLeftCoursePoints()
        {
            MainForm form = StartForm();
            form.checkCreateTurns.Checked = true;
            // north, right turn to the east, left turn to the north, straight on
            TrainingCenterDatabase_t crs = ConvertGpx(form, Gpx("<trk><trkseg>" + Point("trkpt", 50, 8, 0, 0) + Point("trkpt", 50.001, 8, 0, 0)
                + Point("trkpt", 50.001, 8.0016, 0, 0) + Point("trkpt", 50.002, 8.0016, 0, 0) + Point("trkpt", 50.003, 8.0017, 0, 0) + "</trkseg></trk>"));

            CoursePoint_t[] turns = crs.Courses.CourseFolder.Course[0].CoursePoint;
            // There is one right turn at the first corner (longitude 8) and one left turn at the
            // second (8.0016). The last leg drifts east by 0.0001 degree, only a few degrees off
            // north, so it makes no course point.
            Assert.Equal(new[] { CoursePointType_t.Right, CoursePointType_t.Left }, turns.Select(p => p.PointType).ToArray());
            Assert.Equal(8, turns[0].Position.LongitudeDegrees);
            Assert.Equal(8.0016, turns[1].Position.LongitudeDegrees);
        }

        [Fact]
        public void SummitsAndValleysNeedMoreThanTheSetAscentAndDescent()
        {
            MainForm form = StartForm();
            form.checkCreateSummits.Checked = true;
            form.checkCreateValleys.Checked = true;
            double[] elevations = { 100, 130, 100, 70, 100 };
            string points = "";
            for (int ii = 0; ii < elevations.Length; ii++)
                points += Point("trkpt", 50 + ii * 0.001, 8, elevations[ii], 0);
            string gpx = Gpx("<trk><trkseg>" + points + "</trkseg></trk>");

            CoursePoint_t[] found = ConvertGpx(form, gpx).Courses.CourseFolder.Course[0].CoursePoint;
            Assert.Equal(new[] { CoursePointType_t.Summit, CoursePointType_t.Valley }, found.Select(p => p.PointType).ToArray());
            // The summit at 130 m is reached by a 30 m climb and the valley at 70 m is left by a
            // 30 m climb, so both pass the thresholds set here.
            Assert.Equal(new[] { 130.0, 70.0 }, found.Select(p => p.AltitudeMeters));

            // 30 m up to the summit, 30 m up from the valley
            form.numericSummitAscent.Value = 31;
            form.numericValleyAscent.Value = 31;
            // When no point qualifies, CoursePoint is null, not an empty array.
            Assert.Null(ConvertGpx(form, gpx).Courses.CourseFolder.Course[0].CoursePoint);
        }

        [Fact]
        public void InterpolationAddsPointsNoFurtherApartThanTheMaximumDistance()
        {
            MainForm form = StartForm();
            form.checkInterpolate.Checked = true;
            form.numericMaximumPointDistance.Value = 30;

            Trackpoint_t[] points = ConvertGpx(form, Gpx(Track("Long", 50, 50.001))).Courses.CourseFolder.Course[0].Track[0].Trackpoint;
            // A Step of 111.12 m with a 30 m maximum needs 4 segments of 27.78 m each, so 5
            // points, all within the 27 to 30 m range checked next.
            Assert.Equal(5, points.Length);
            for (int ii = 1; ii < points.Length; ii++)
                Assert.InRange(points[ii].DistanceMeters - points[ii - 1].DistanceMeters, 27, 30);
            Assert.Equal(Step, points[4].DistanceMeters, 3);
        }

        [Fact]
        public void OriginalTimeKeepsTheGpxTimesAndPercentageStretchesThem()
        {
            MainForm form = StartForm();
            string gpx = Gpx(Track("Timed", 50, 50.001, 50.002));

            form.radioOriginalTime.Checked = true;
            Trackpoint_t[] points = ConvertGpx(form, gpx).Courses.CourseFolder.Course[0].Track[0].Trackpoint;
            Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 40, DateTimeKind.Utc), points[2].Time.ToUniversalTime());

            form.radioPercentage.Checked = true;
            form.numericPercentage.Value = 50;
            points = ConvertGpx(form, gpx).Courses.CourseFolder.Course[0].Track[0].Trackpoint;
            // 50 percent doubles the original 40 s span to 80 s.
            Assert.Equal(80, (points[2].Time - points[0].Time).TotalSeconds, 3);
        }

        [Fact]
        public void ReverseRunsTheCourseBackwards()
        {
            MainForm form = StartForm();
            form.radioOriginalTime.Checked = true;
            form.checkReverse.Checked = true;

            Trackpoint_t[] points = ConvertGpx(form, Gpx(Track("Back", 50, 50.001, 50.003))).Courses.CourseFolder.Course[0].Track[0].Trackpoint;
            // Both the point order and the latitudes are reversed. Times still start at 0, and the
            // gaps stay 20 s here because the original gaps were both 20 s.
            Assert.Equal(new[] { 50.003, 50.001, 50 }, points.Select(p => p.Position.LatitudeDegrees));
            Assert.Equal(new[] { 0.0, 20, 40 }, points.Select(p => Math.Round((p.Time - points[0].Time).TotalSeconds, 3)));
            // The total distance covers the whole 0.003 degree span, 3 × Step, measured from the
            // new first point.
            Assert.Equal(3 * Step, points[2].DistanceMeters, 3);
        }

        [Fact]
        public void AMissingGpxFileWritesNothing()
        {
            MainForm form = StartForm();
            // The input path is given no content, so the click must leave the output path without
            // a file.
            form.textBoxGpxIn.Text = TempFile("missing.gpx", null);
            form.textBoxCrsOut.Text = TempFile("out.crs", null);
            form.buttonConvertToCrs.PerformClick();
            Assert.False(File.Exists(form.textBoxCrsOut.Text));
        }
    }
}
