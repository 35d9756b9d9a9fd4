/*
 * Converts the GPX file named in the configuration into a course file built from the
 * TrainingCenterDatabase_t types and writes it out as XML. Convert is the entry point: it reads
 * the GPX, turns each track and each route into one course, and passes the result to WriteCrs.
 * Every point list goes through ConvertTrackSegments, which can reverse the points and add extra
 * points before building trackpoints with cumulative distance and times. The turn, summit and
 * valley detectors and the lap builder then work on those trackpoints. All steps share the _config
 * and _progressBar fields, so Convert must set them before any other method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace Gpx2Crs
{
    public class ConvertToCrs
    {
        /// <summary>
        /// Configuration taken from the main form at the start of each Convert call. Every later
        /// step reads its switches and thresholds from here.
        /// </summary>
        Config _config;
        /// <summary>
        /// Shared progress bar. ConvertTrackSegments, InterpolateTrackPoints and CreateTurnPoints
        /// each set its Maximum to their own point count, so the bar shows the progress of the
        /// current stage only.
        /// </summary>
        ProgressBar _progressBar;

        List<string> _courseNames = new List<string>();

        public ConvertToCrs()
        {
        }

        public void Convert()
        {
            _config = Program.MainFrm._config;
            _progressBar = Program.MainFrm.progressBar;

            _courseNames.Clear();

            // A missing input file ends the run silently, with no output file and no message.
            if (!File.Exists(_config.GpxFileIn))
                return;

            gpxType gpxInFile = GpxReader.ReadGpx(_config.GpxFileIn);
            // A null result from the reader also ends the run without writing anything.
            if (gpxInFile == null)
                return;

            // The output holds one course folder named "Courses" that collects every converted
            // track and route. History and Workouts are left unset.
            TrainingCenterDatabase_t tdbOut = new TrainingCenterDatabase_t();
            tdbOut.Courses = new Courses_t();
            tdbOut.Courses.CourseFolder = new CourseFolder_t();
            tdbOut.Courses.CourseFolder.Name = "Courses";
            List<Course_t> courses = new List<Course_t>();

            if (gpxInFile.trk != null)
            {
                foreach (trkType trk in gpxInFile.trk)
                {
                    // Tracks whose segment array is empty are skipped.
                    if (trk.trkseg.Length > 0)
                    {
                        Course_t newCourse = ConvertTrack(trk);
                        if (newCourse != null)
                            courses.Add(newCourse);
                    }
                }
            }

            if (gpxInFile.rte != null)
            {
                // Each route becomes its own course and is added after all the tracks, so tracks
                // come first in the output.
                foreach (rteType rte in gpxInFile.rte)
                {
                    Course_t newCourse = ConvertRoute(rte);
                    if (newCourse != null)
                        courses.Add(newCourse);
                }
            }

            // If the GPX has no tracks or routes, the file is still written, with an empty course
            // list.
            tdbOut.Courses.CourseFolder.Course = courses.ToArray();
            WriteCrs(tdbOut);
        }

        /// <summary>
        /// Builds one course from a GPX track. Segments that are null or have no points are
        /// skipped. Each other segment adds its own Track_t, its own lap, and its turn, summit and
        /// valley points, in that order.
        /// </summary>
        private Course_t ConvertTrack(trkType trk)
        {
            Course_t newCrs = new Course_t();
            newCrs.Name = CreateCourseName(trk.name);
            newCrs.Notes = trk.src;

            List<Track_t> trackList = new List<Track_t>();
            List<CourseLap_t> lapList = new List<CourseLap_t>();
            List<CoursePoint_t> pointList = new List<CoursePoint_t>();

            foreach (trksegType trkseg in trk.trkseg)
            {
                if (trkseg != null && trkseg.trkpt != null)
                {
                    double totalDistance = 0;
                    Track_t track = new Track_t();
                    track.Trackpoint = ConvertTrackSegments(trkseg.trkpt, out totalDistance);
                    trackList.Add(track);

                    pointList.AddRange(CreateTurnPoints(track.Trackpoint));
                    pointList.AddRange(CreateSummits(track.Trackpoint));
                    pointList.AddRange(CreateValleys(track.Trackpoint));

                    lapList.Add(CreateLap(track.Trackpoint, totalDistance));
                }
            }
            
            newCrs.Track = trackList.ToArray();
            newCrs.Lap = lapList.ToArray();
            newCrs.CoursePoint = pointList.ToArray();

            return newCrs;

        }

        /// <summary>
        /// Works like ConvertTrack but for a route, whose points form a single track and a single
        /// lap.
        /// </summary>
        private Course_t ConvertRoute(rteType rte)
        {
            Course_t newCrs = new Course_t();
            newCrs.Name = CreateCourseName(rte.name);
            newCrs.Notes = rte.src;

            List<Track_t> trackList = new List<Track_t>();
            List<CourseLap_t> lapList = new List<CourseLap_t>();
            List<CoursePoint_t> pointList = new List<CoursePoint_t>();

            double totalDistance = 0;
            Track_t track = new Track_t();
            track.Trackpoint = ConvertTrackSegments(rte.rtept, out totalDistance);
            trackList.Add(track);

            pointList.AddRange(CreateTurnPoints(track.Trackpoint));
            pointList.AddRange(CreateSummits(track.Trackpoint));
            pointList.AddRange(CreateValleys(track.Trackpoint));

            lapList.Add(CreateLap(track.Trackpoint, totalDistance));

            newCrs.Track = trackList.ToArray();
            newCrs.Lap = lapList.ToArray();
            newCrs.CoursePoint = pointList.ToArray();

            return newCrs;
        }


        /// <summary>
        /// A null or empty name becomes "From GPX", and longer names are cut to 15 characters; for
        /// example, "Morning loop around the lake" becomes "Morning loop ar".
        /// </summary>
        private string CreateCourseName(String sourceName)
        {
            if (sourceName == null || sourceName.Length == 0)
            {
                sourceName = "From GPX";
            }

            if (sourceName.Length > 15)
                sourceName = sourceName.Substring(0, 15);

            return sourceName;
        }

        /// <summary>
        /// Summarises a trackpoint array as one active lap, taking the first and last points for
        /// time and position. For example, points stamped 08:00:00 and 08:30:00 give 1800 seconds.
        /// The method indexes the first and last element, so the array must hold at least one
        /// point.
        /// </summary>
        private CourseLap_t CreateLap(Trackpoint_t[] track, double totalDistance)
        {
            int lastIndex = track.Length - 1;

            CourseLap_t lap = new CourseLap_t();
            // Cadence is written as zero, with its Specified flag set so that XmlSerializer
            // includes it in the output.
            lap.Cadence = 0;
            lap.CadenceSpecified = true;
            lap.Intensity = Intensity_t.Active;
            lap.TotalTimeSeconds = (track[lastIndex].Time - track[0].Time).TotalSeconds;
            lap.DistanceMeters = totalDistance;
            lap.BeginPosition = new Position_t();
            lap.BeginPosition.LatitudeDegrees = track[0].Position.LatitudeDegrees;
            lap.BeginPosition.LongitudeDegrees = track[0].Position.LongitudeDegrees;
            lap.EndPosition = new Position_t();
            lap.EndPosition.LatitudeDegrees = track[lastIndex].Position.LatitudeDegrees;
            lap.EndPosition.LongitudeDegrees = track[lastIndex].Position.LongitudeDegrees;

            return lap;
        }

        /// <summary>
        /// Turns GPX points into trackpoints, returning the total distance in meters through
        /// totalDistance. Each trackpoint gets its position, its distance from the start, a time
        /// chosen by the speed option, and, when available, altitude and heart rate.
        /// </summary>
        private Trackpoint_t[] ConvertTrackSegments(wptType[] segments, out double totalDistance)
        {
            // Reversal runs before interpolation because reversal rewrites the point times that
            // interpolation then spreads over inserted points. Array.Reverse works on the array
            // object itself, so the caller's GPX array is reversed as well.
            if (_config.Reverse)
                ReverseTrack(ref segments);
            if (_config.InterpolateTrack)
                InterpolateTrackPoints(ref segments);

            Trackpoint_t[] newTrackpoints = new Trackpoint_t[segments.Length];
            totalDistance = 0;
            // An empty list returns an empty array and a distance of zero, before the progress bar
            // or the first point is touched.
            if (segments.Length == 0)
                return newTrackpoints;

            _progressBar.Maximum = segments.Length;

            double range;
            double bear;
            // Adjusted times count from the current UTC time, not from the GPX start time.
            DateTime dtStart = DateTime.UtcNow;
            DateTime gpxStart = segments[0].time;
               
            // Because the previous point starts out equal to the first point, the first leg has
            // length zero and the first trackpoint has distance 0.
            wptType wptPrev = segments[0];
            // Without a time on the first point the original times can't be used, so the
            // configured option is replaced by AdjustTime.
            SpeedOption speedOption = segments[0].timeSpecified ? _config.SpeedOption : SpeedOption.AdjustTime;
            for (int ii = 0; ii < segments.Length; ii++)
            {
                wptType wpt = segments[ii];
                Geom.CalcRangeBearingGC(
                    (double)wptPrev.lat,
                    (double)wptPrev.lon,
                    (double)wpt.lat,
                    (double)wpt.lon,
                    out range,
                    out bear);

                // The range from CalcRangeBearingGC is multiplied by 1852, the number of meters in
                // a nautical mile, so it is treated as nautical miles. Distance accumulates, so
                // every trackpoint carries its distance from the start.
                totalDistance += Math.Abs(range) * 1852;

                Trackpoint_t newTrackpoint = new Trackpoint_t();

                switch (speedOption)
                {
                    case SpeedOption.OriginalTime:
                        newTrackpoint.Time = wpt.time;
                        break;

                    // Time follows from distance at a constant Speed in meters per second. With
                    // Speed 5, a point 1000 m along is stamped 200 s after the start.
                    case SpeedOption.AdjustTime:
                        double duration = totalDistance / (double)_config.Speed;
                        newTrackpoint.Time = dtStart.AddSeconds(duration);
                        break;

                    // The original elapsed time is divided by the percentage taken as a fraction.
                    // At 150, a point 600 s into the GPX lands 400 s after the start, so higher
                    // percentages give faster courses.
                    case SpeedOption.AdjustTimePercentage:
                        newTrackpoint.Time = dtStart.AddSeconds((segments[ii].time - gpxStart).TotalSeconds / ((double)_config.SpeedPercentage / 100));
                        break;
                }

                newTrackpoint.Position = new Position_t();
                newTrackpoint.Position.LatitudeDegrees = System.Convert.ToDouble(wpt.lat);
                newTrackpoint.Position.LongitudeDegrees = System.Convert.ToDouble(wpt.lon);


                newTrackpoint.DistanceMeters = totalDistance;
                newTrackpoint.DistanceMetersSpecified = true;

                // Points with an elevation also get a default heart rate of 100. A heart rate read
                // from the point's extensions replaces it below.
                if (wpt.eleSpecified)
                {
                    newTrackpoint.AltitudeMeters = System.Convert.ToDouble(wpt.ele);
                    newTrackpoint.AltitudeMetersSpecified = true;
                    newTrackpoint.HeartRateBpmSpecified = true;
                    newTrackpoint.HeartRateBpm = 100;
                }

                byte readHeartRate;
                if (HeartRateSupport.GetHeartRate(wpt.extensions, out readHeartRate))
                {
                    newTrackpoint.HeartRateBpmSpecified = true;
                    newTrackpoint.HeartRateBpm = readHeartRate;
                }

                // Each trackpoint is marked as having no sensor, with the flag set so that the
                // serializer writes it.
                newTrackpoint.SensorState = SensorState_t.Absent;
                newTrackpoint.SensorStateSpecified = true;

                newTrackpoints[ii] = newTrackpoint;
                wptPrev = wpt;

                _progressBar.Value = ii;
            }
            // Inside the loop Value only reaches the last index, so this assignment is what fills
            // the bar.
            _progressBar.Value = _progressBar.Maximum;

            return newTrackpoints;

        }

        /// <summary>
        /// Reverses the point order and, when times exist, restamps them to start at the current
        /// local time while keeping each point's time gap from the new first point. For example,
        /// 10:00, 10:05 and 10:20 reverse to 10:20, 10:05, 10:00 and become now, now plus 15
        /// minutes, and now plus 20 minutes.
        /// </summary>
        private void ReverseTrack(ref wptType[] segments)
        {
            Array.Reverse(segments);

            // Times are rebuilt only when there are at least two points and the new first point
            // has a time. The timeSpecified flags of the later points are not checked.
            if (segments.Length > 1 && segments[0].timeSpecified)
            {
                DateTime dtStart = DateTime.Now;

                for (int ii = 1; ii < segments.Length; ii++)
                {
                    // segments[0].time still holds the old first time here. It is overwritten only
                    // after the loop, because every iteration measures from it.
                    TimeSpan duration = segments[0].time - segments[ii].time;

                    segments[ii].time = dtStart.AddSeconds(Math.Abs(duration.TotalSeconds));
                }
                segments[0].time = dtStart;
            }
        }

        /// <summary>
        /// Adds points between neighbours that lie farther apart than MaximumPointDistance meters,
        /// and keeps every original point. The ref parameter receives a new, longer array, and the
        /// input array object itself is not changed.
        /// </summary>
        private void InterpolateTrackPoints(ref wptType[] segment)
        {
            if (segment.Length == 0)
                return;

            _progressBar.Maximum = segment.Length;

            double range, bearing;

            List<wptType> newSegment = new List<wptType>();

            wptType pointPrev = segment[0];

            newSegment.Add(pointPrev);

            for (int ii = 1; ii < segment.Length; ii++)
            {
                wptType pointCurrent = segment[ii];

                Geom.CalcRangeBearingGC((double)pointPrev.lat, (double)pointPrev.lon,
                    (double)pointCurrent.lat, (double)pointCurrent.lon,
                    out range, out bearing);

                range = range * 1852;

                // Only legs longer than the maximum get extra points.
                if (Math.Abs(range) > (double)_config.MaximumPointDistance)
                {
                    // For example, a 250 m leg with a 100 m maximum gets 2 points spaced 83.3 m
                    // apart, at 83.3 m and 166.7 m. Dividing by iPoints + 1 always makes the
                    // spacing smaller than the maximum.
                    int iPoints = (int)Math.Floor(range / ((double)_config.MaximumPointDistance));

                    double iptDistance = range / (iPoints + 1);



                    for (int jj = 1; jj < iPoints + 1; jj++)
                    {
                        wptType wptIpt = new wptType();
                        // Latitude and longitude are each interpolated separately against the
                        // distance along the leg.
                        wptIpt.lat = (decimal)Geom.Interpolate(0, range, (double)pointPrev.lat, (double)pointCurrent.lat, iptDistance * jj);
                        wptIpt.lon = (decimal)Geom.Interpolate(0, range, (double)pointPrev.lon, (double)pointCurrent.lon, iptDistance * jj);

                        // Elevation is filled in only when both ends have one; otherwise the
                        // inserted point has none.
                        if (pointCurrent.eleSpecified && pointPrev.eleSpecified)
                        {
                            wptIpt.eleSpecified = true;
                            wptIpt.ele = (decimal)Geom.Interpolate(0, range, (double)pointPrev.ele, (double)pointCurrent.ele, iptDistance * jj);
                        }

                        if (pointCurrent.timeSpecified && pointPrev.timeSpecified)
                        {
                            // Time is interpolated as a tick offset from the previous point and
                            // then added to that point's time.
                            long iptTime = (long)Geom.Interpolate(
                                0, range,
                                0, (pointCurrent.time.Ticks - pointPrev.time.Ticks),
                                iptDistance * jj);

                            wptIpt.timeSpecified = true;
                            wptIpt.time = pointPrev.time.AddTicks(iptTime);
                        }

                        byte ptHrPrev;
                        byte ptHrCurrent;
                        // A heart rate is added only when both ends carry one in their extensions.
                        if (HeartRateSupport.GetHeartRate(pointPrev.extensions, out ptHrPrev) &&
                            HeartRateSupport.GetHeartRate(pointCurrent.extensions, out ptHrCurrent))
                        {
                            byte ptHrIpt = (byte)Geom.Interpolate(0d, range, ptHrPrev, ptHrCurrent, iptDistance * jj);
                            wptIpt.extensions = HeartRateSupport.CreateHeartRateExtention(ptHrIpt);
                        }

                        newSegment.Add(wptIpt);
                    }
                }
                newSegment.Add(pointCurrent);
                pointPrev = pointCurrent;

                _progressBar.Value = ii;

            }

            segment = newSegment.ToArray();
        }



        /// <summary>
        /// Marks interior trackpoints where the track's bearing changes by more than TurnAngle as
        /// Left or Right course points.
        /// </summary>
        private CoursePoint_t[] CreateTurnPoints(Trackpoint_t[] track)
        {
            if (!_config.CreateTurns || track.Length < 2)
                return new CoursePoint_t[0];

            List<CoursePoint_t> newPoints = new List<CoursePoint_t>();

            double range;
            double bearing;
            double prevBearing;


            // The bearing of the first leg seeds prevBearing, so the loop can compare each leg
            // with the leg before it.
            Geom.CalcRangeBearingGC(
                track[0].Position.LatitudeDegrees,
                track[0].Position.LongitudeDegrees,
                track[1].Position.LatitudeDegrees,
                track[1].Position.LongitudeDegrees,
                out range,
                out prevBearing);

            int trackLength = track.Length;

            _progressBar.Maximum = trackLength;

            // Only interior points are tested, so the first and last trackpoints never become
            // turns, and a two-point track gives none.
            for (int ii = 1; ii < trackLength - 1; ii++)
            {
                Geom.CalcRangeBearingGC(
                track[ii].Position.LatitudeDegrees,
                track[ii].Position.LongitudeDegrees,
                track[ii + 1].Position.LatitudeDegrees,
                track[ii + 1].Position.LongitudeDegrees,
                out range,
                out bearing);

                if (Math.Abs(Geom.DeltaBearing(bearing, prevBearing)) > (double)_config.TurnAngle)
                {
                    CoursePoint_t newPoint = new CoursePoint_t();
                    newPoint.Time = track[ii].Time;
                    // The course point shares the trackpoint's Position object rather than holding
                    // a copy.
                    newPoint.Position = track[ii].Position; 

                    // LeftRight receives longitude before latitude for each of the three points. A
                    // result of zero or below counts as Left, anything above as Right.
                    int direction = Geom.LeftRight(track[ii - 1].Position.LongitudeDegrees, track[ii - 1].Position.LatitudeDegrees,
                        track[ii].Position.LongitudeDegrees, track[ii].Position.LatitudeDegrees,
                        track[ii + 1].Position.LongitudeDegrees, track[ii + 1].Position.LatitudeDegrees);


                    if (direction <= 0)
                    {
                        newPoint.Name = "Left";
                        newPoint.PointType = CoursePointType_t.Left;
                    }
                    else
                    {
                        newPoint.Name = "Right";
                        newPoint.PointType = CoursePointType_t.Right;
                    }
                    newPoints.Add(newPoint);
                }
                prevBearing = bearing;
                _progressBar.Value = ii;
            }
            _progressBar.Value = _progressBar.Maximum;

            return newPoints.ToArray();
        }

        /// <summary>
        /// Returns the index of the first trackpoint that has an altitude, or -1 if none has one.
        /// This lets the summit and valley scans skip tracks without elevation.
        /// </summary>
        private int IndexOfFirstAltitude(Trackpoint_t[] track)
        {
            int ii = 0;

            while (ii < track.Length && !track[ii].AltitudeMetersSpecified)
                ii++;
            if (ii != track.Length)
                return ii;

            return -1;
        }

        /// <summary>
        /// Finds local altitude minima among the points that have an altitude. It keeps only those
        /// that DetermineIfRealValley confirms and turns each into a Valley course point.
        /// </summary>
        private CoursePoint_t[] CreateValleys(Trackpoint_t[] track)
        {
            if (!_config.CreateValleys || track.Length < 2)
                return new CoursePoint_t[0];

            List<CoursePoint_t> newPoints = new List<CoursePoint_t>();
            List<int> candidates = new List<int>();

            int ii;
            int trackLength;

            if ((ii = IndexOfFirstAltitude(track)) == -1)
                return new CoursePoint_t[0];

            bool decreaseDetected = false;
            int minimum = -1;

            trackLength = track.Length;

            // Starting prev at the first altitude makes the first comparison equal, so the scan
            // begins with no trend.
            double prev = track[ii].AltitudeMeters;
            for (; ii < trackLength; ii++)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    // Each drop moves the minimum to the current point. Equal altitudes change
                    // nothing, so on a flat bottom the first point reached at the lowest level
                    // stays the minimum.
                    if (track[ii].AltitudeMeters < prev)
                    {
                        minimum = ii;
                        decreaseDetected = true;
                    }

                    if (track[ii].AltitudeMeters > prev)
                    {
                        // The first rise after a drop turns the stored minimum into a candidate
                        // and clears the flag, so each dip gives one candidate. For example,
                        // altitudes 100, 90, 80, 80, 95 give candidate index 2.
                        if (decreaseDetected)
                        {
                            candidates.Add(minimum);
                            decreaseDetected = false;
                        }
                    }

                    prev = track[ii].AltitudeMeters;
                }
            }

            foreach (int candidate in candidates)
            {
                if (DetermineIfRealValley(track, candidate))
                {
                    CoursePoint_t newPoint = new CoursePoint_t();
                    newPoint.Time = track[candidate].Time;
                    newPoint.Position = track[candidate].Position;
                    newPoint.AltitudeMeters = track[candidate].AltitudeMeters;
                    newPoint.AltitudeMetersSpecified = true;
                    newPoint.Name = "Valley";
                    newPoint.PointType = CoursePointType_t.Valley;
                    newPoints.Add(newPoint);
                }
            }

            return newPoints.ToArray();
        }

        /// <summary>
        /// Confirms a valley when the track climbs more than ValleyDescent meters above the
        /// candidate going backwards, and more than ValleyAscent meters going forwards. In both
        /// directions this must happen before any point that is lower than the candidate.
        /// </summary>
        private bool DetermineIfRealValley(Trackpoint_t[] track, int candidate)
        {
            double candidateAlt = track[candidate].AltitudeMeters;

            double trackPreviousAlt = candidateAlt;
            double descentAccumulation = 0;

            bool isValid = false;

            int ii;

            for (ii = candidate - 1; ii >= 0; ii--)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    // Any earlier point at or below the candidate, reached before the height is
                    // large enough, rejects the candidate.
                    if (track[ii].AltitudeMeters <= candidateAlt)
                        return false;

                    // The sum telescopes to the current altitude minus the candidate's altitude.
                    // For example, with a candidate at 80 m and ValleyDescent 20, earlier points
                    // at 85, 95 and 105 give 5, 15 and 25, so the point at 105 m confirms the
                    // valley.
                    descentAccumulation = descentAccumulation + track[ii].AltitudeMeters - trackPreviousAlt;

                    if (descentAccumulation > (double)_config.ValleyDescent)
                    {
                        isValid = true;
                        break;
                    }
                    trackPreviousAlt = track[ii].AltitudeMeters;
                }
            }

            // Reaching the start of the track without enough height rejects the candidate.
            if (!isValid)
                return false;

            trackPreviousAlt = candidateAlt;
            double ascentAccumulation = 0;

            isValid = false;
            
            for (ii = candidate + 1; ii < track.Length; ii++)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    // After the candidate, only a strictly lower point rejects it, so later points
                    // at the same altitude are allowed, unlike in the backward scan.
                    if (track[ii].AltitudeMeters < candidateAlt)
                        return false;

                    ascentAccumulation = ascentAccumulation + track[ii].AltitudeMeters - trackPreviousAlt;

                    if (ascentAccumulation > (double)_config.ValleyAscent)
                    {
                        isValid = true;
                        break;
                    }
                    trackPreviousAlt = track[ii].AltitudeMeters;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Mirror of CreateValleys: finds local altitude maxima, keeps those that
        /// DetermineIfRealSummit confirms, and adds them as Summit course points.
        /// </summary>
        private CoursePoint_t[] CreateSummits(Trackpoint_t[] track)
        {
            if (!_config.CreateSummits || track.Length < 2)
                return new CoursePoint_t[0];

            List<CoursePoint_t> newPoints = new List<CoursePoint_t>();
            List<int> candidates = new List<int>();

            int ii;
            int trackLength;

            if ((ii = IndexOfFirstAltitude(track)) == -1)
                return new CoursePoint_t[0];

            bool increaseDetected = false;
            int maximum = -1;

            trackLength = track.Length;

            double prev = track[ii].AltitudeMeters;
            for (; ii < trackLength; ii++)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    // Each rise moves the maximum to the current point, and the first drop after a
                    // rise makes it a candidate. For example, 100, 120, 120, 110 give candidate
                    // index 1.
                    if (track[ii].AltitudeMeters > prev)
                    {
                        maximum = ii;
                        increaseDetected = true;
                    }

                    if (track[ii].AltitudeMeters < prev)
                    {
                        if (increaseDetected)
                        {
                            candidates.Add(maximum);
                            increaseDetected = false;
                        }
                    }

                    prev = track[ii].AltitudeMeters;
                } 
            }

            foreach(int candidate in candidates)
            {
                if (DetermineIfRealSummit(track, candidate))
                {
                    CoursePoint_t newPoint = new CoursePoint_t();
                    newPoint.Time = track[candidate].Time;
                    newPoint.Position = track[candidate].Position;
                    newPoint.AltitudeMeters = track[candidate].AltitudeMeters;
                    newPoint.AltitudeMetersSpecified = true;
                    newPoint.Name = "Summit";
                    newPoint.PointType = CoursePointType_t.Summit;
                    newPoints.Add(newPoint);
                }
            }

            return newPoints.ToArray();
        }

        /// <summary>
        /// Confirms a summit when some earlier point lies more than SummitAscent meters below it
        /// and some later point more than SummitDescent meters below it. In both directions this
        /// must happen before any point that is higher than the candidate.
        /// </summary>
        private bool DetermineIfRealSummit(Trackpoint_t[] track, int candidate)
        {
            double candidateAlt = track[candidate].AltitudeMeters;

            double trackPreviousAlt = candidateAlt;
            double ascentAccumulation = 0;

            bool isValid = false;

            int ii;

            for (ii = candidate - 1; ii >= 0; ii--)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    if (track[ii].AltitudeMeters >= candidateAlt)
                        return false;

                    // The sum telescopes to the current altitude minus the candidate's altitude
                    // and is negative here. For example, with a candidate at 500 m and
                    // SummitAscent 30, earlier points at 480 and 460 give -20 and -40, so the
                    // point at 460 m confirms the rise.
                    ascentAccumulation = ascentAccumulation + track[ii].AltitudeMeters - trackPreviousAlt;

                    if (ascentAccumulation < (double)(-_config.SummitAscent))
                    {
                        isValid = true;
                        break;
                    }
                    trackPreviousAlt = track[ii].AltitudeMeters;
                }
            }

            if (!isValid)
                return false;

            trackPreviousAlt = candidateAlt;
            double descentAccumulation = 0;

            isValid = false;

            for (ii = candidate + 1; ii < track.Length; ii++)
            {
                if (track[ii].AltitudeMetersSpecified)
                {
                    // Later points that are strictly higher reject the candidate; points at the
                    // same altitude are allowed.
                    if (track[ii].AltitudeMeters > candidateAlt)
                        return false;

                    descentAccumulation = descentAccumulation + track[ii].AltitudeMeters - trackPreviousAlt;

                    if (descentAccumulation < (double)(-_config.SummitDescent))
                    {
                        isValid = true;
                        break;
                    }
                    trackPreviousAlt = track[ii].AltitudeMeters;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Serializes the database as XML to CrsFileOut.
        /// </summary>
        private void WriteCrs(TrainingCenterDatabase_t tdb)
        {
            StreamWriter streamWriter = null;
            try
            {
                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(TrainingCenterDatabase_t));

                streamWriter = new System.IO.StreamWriter(_config.CrsFileOut);
                s.Serialize(streamWriter, tdb);

            }
            catch (Exception ex)
            {
                ex.ToString();
                // Any failure in creating the serializer, opening the file or writing it shows one
                // generic message on the main form, without the exception details.
                System.Windows.Forms.MessageBox.Show(Program.MainFrm,
                    "An Error occured trying to write the CRS file", "Error");
            }
            finally
            {
                // The writer is closed whether or not writing succeeded. It stays null if opening
                // the file failed, so there is nothing to close in that case.
                if (streamWriter != null)
                    streamWriter.Close();
            }
        }
    }
}
