/*
 * Turns a Garmin Training Center course file into a GPX document. Convert takes its paths from the
 * main form's config, ReadCrs deserializes the input, ConvertFolder walks the folder tree
 * recursively and filters courses by name, ConvertCourse maps each course to a GPX track, and
 * WriteGpx serializes the result to GpxFileOut. GetCourses reads the same input file on its own
 * and returns flat summaries with folder paths for display. Progress is shown on the main form's
 * progressBarCRS during conversion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace Gpx2Crs
{
    class ConvertToGpx
    {
        /// <summary>
        /// Set at the start of Convert; ReadCrs and WriteGpx read it, so they must only run after
        /// Convert has assigned it.
        /// </summary>
        Config _config;
        ProgressBar _progressBar;


        /// <summary>
        /// Passing null for courseNames converts every course; otherwise only courses whose names
        /// appear in the array.
        /// </summary>
        public void Convert( string[] courseNames )
        {
            _config = Program.MainFrm._config;
            _progressBar = Program.MainFrm.progressBar;

            // A missing input file ends the call with no output and no message.
            if( !File.Exists( _config.CrsFileIn ) ) return;

            // read in the crs
            TrainingCenterDatabase_t crs = ReadCrs();
            // ReadCrs has already shown an error message when it returns null.
            if( crs == null ) return;


            // The GPX is still written when the file has no courses; trk then stays unset.
            gpxType gpx = new gpxType();
            gpx.creator = "Gpx2Crs (TorvaBex) " + System.Windows.Forms.Application.ProductVersion;

            // fill the tracks with data from the courses
            if( crs.Courses != null && crs.Courses.CourseFolder != null )
                gpx.trk = ConvertFolder( crs.Courses.CourseFolder, courseNames );

            // write out the stuff

            WriteGpx( gpx );
        }

        /// <summary>
        /// Depth-first: courses in this folder come before those of its subfolders, each in file
        /// order. Names match exactly through Array.IndexOf, so courses with the same name in
        /// different folders are all converted.
        /// </summary>
        private trkType[] ConvertFolder( CourseFolder_t folder, string[] courseNames )
        {
            List<trkType> tracks = new List<trkType>();

            // loop through courses in this folder
            if( folder.Course != null )
                foreach( Course_t course in folder.Course )
                {
                    // Courses with no track data are skipped even when their name was selected.
                    if( course.Track != null && course.Track.Length > 0 )
                        if( courseNames == null || Array.IndexOf( courseNames, course.Name ) != -1 )
                        {
                            trkType track = ConvertCourse( course );
                            if( track != null )
                                tracks.Add( track );
                        }
                }
            
            // recurse!
            if( folder.Folder != null )
                foreach( CourseFolder_t subFolder in folder.Folder )
                    tracks.AddRange( ConvertFolder( subFolder, courseNames ) );

            return tracks.ToArray();
        }

        /// <summary>
        /// Each Track_t becomes one trkseg, so a course with three tracks yields one trk with three
        /// segments. Only position, altitude, heart rate and time are carried over.
        /// </summary>
        private trkType ConvertCourse( Course_t course )
        {
            trkType track = new trkType();
            track.name = course.Name;
            track.src = "Garmin Training Center Course";

            List<trksegType> segments = new List<trksegType>();
            foreach( Track_t gpsTrack in course.Track )
            {
                List<wptType> points = new List<wptType>();

                // The bar restarts for every track, so with several tracks it fills once per
                // track.
                Program.MainFrm.progressBarCRS.Maximum = gpsTrack.Trackpoint.Length;
                Program.MainFrm.progressBarCRS.Value = 0;
                foreach( Trackpoint_t tp in gpsTrack.Trackpoint )
                {
                    Program.MainFrm.progressBarCRS.Value += 1;

                    // Trackpoints without a position are dropped but still advance the bar: 100
                    // points with 3 lacking a position give a 97-point segment while the bar
                    // reaches 100.
                    if( tp.Position != null )
                    {
                        wptType wpt = new wptType();
                        // Coordinates are converted from double to the decimal type the GPX
                        // classes use.
                        wpt.lat = (decimal)tp.Position.LatitudeDegrees;
                        wpt.lon = (decimal)tp.Position.LongitudeDegrees;
                        // Elevation is written only when the source has altitude; eleSpecified
                        // controls whether the serializer emits it.
                        if( tp.AltitudeMetersSpecified )
                        {
                            wpt.ele = (decimal)tp.AltitudeMeters;
                            wpt.eleSpecified = true;
                        }
                        if( tp.HeartRateBpmSpecified)
                            wpt.extensions = HeartRateSupport.CreateHeartRateExtention( tp.HeartRateBpm );
                        // Time is always copied and flagged as present.
                        wpt.time = tp.Time;
                        wpt.timeSpecified = true;
                        points.Add( wpt );
                    }
                }
                trksegType seg = new trksegType();
                seg.trkpt = points.ToArray();
                segments.Add( seg );
            }
            track.trkseg = segments.ToArray();
            // Leaves the bar full after the last track, including when the course has no
            // trackpoints.
            Program.MainFrm.progressBarCRS.Value = Program.MainFrm.progressBarCRS.Maximum;
            return track;
        }
        /// <summary>
        /// Returns null after showing a message box when the file cannot be opened or parsed.
        /// </summary>
        private TrainingCenterDatabase_t ReadCrs()
        {
            StreamReader sr = null;
            TrainingCenterDatabase_t ret = null;

            try
            {
                sr = new StreamReader( _config.CrsFileIn );
                XmlSerializer serializer = new XmlSerializer( typeof( TrainingCenterDatabase_t ) );
                ret = serializer.Deserialize( sr ) as TrainingCenterDatabase_t;
            }
            catch
            {
                MessageBox.Show( Program.MainFrm, "An Error occured trying to read the GPX file", "Error" );
            }
            finally
            {
                if( sr != null ) sr.Close();
            }

            return ret;
        }
        /// <summary>
        /// Static, so it reads the path from the main form's config instead of _config, which only
        /// Convert sets. Returns null when the file is missing, unreadable or has no course folder.
        /// </summary>
        public static CourseInfo[] GetCourses()
        {
            if( !File.Exists( Program.MainFrm._config.CrsFileIn ) ) return null;

            StreamReader sr = null;
            TrainingCenterDatabase_t ret = null;

            try
            {
                sr = new StreamReader( Program.MainFrm._config.CrsFileIn );
                XmlSerializer serializer = new XmlSerializer( typeof( TrainingCenterDatabase_t ) );
                ret = serializer.Deserialize( sr ) as TrainingCenterDatabase_t;
            }
            catch( Exception ex )
            {
                // The exception is discarded; ret stays null and the method returns null below.
                ex.ToString();
            }
            finally
            {
                if( sr != null ) sr.Close();
            }

            if( ret == null ) return null;
            if( ret.Courses == null || ret.Courses.CourseFolder == null) return null;

            return GetCourses( ret.Courses.CourseFolder, "" );
        }

        /// <summary>
        /// folderName builds a backslash-terminated path: top-level courses get "", a folder Trips
        /// gets "Trips\", and Rides inside it gets "Trips\Rides\".
        /// </summary>
        private static CourseInfo[] GetCourses( CourseFolder_t folder, string folderName )
        {
            List<CourseInfo> courses = new List<CourseInfo>();

            // loop through courses in this folder
            if( folder.Course != null )
                foreach( Course_t course in folder.Course )
                {
                    CourseInfo ci = new CourseInfo();
                    ci.Name = course.Name;
                    ci.Folder = folderName;
                    if( course.Lap != null )
                        foreach( CourseLap_t lap in course.Lap )
                        {
                            // Totals are summed over laps: laps of 600 s/5000 m and 900 s/7000 m
                            // give a Duration of 25 minutes and a Length of 12000.
                            ci.Duration += TimeSpan.FromSeconds(lap.TotalTimeSeconds);
                            ci.Length += lap.DistanceMeters;
                        }
                    if( course.Track != null )
                        foreach( Track_t tr in course.Track )
                            ci.Count += tr.Trackpoint.Length;
                    courses.Add( ci );
                }

            // recurse!
            if( folder.Folder != null )
                foreach( CourseFolder_t subFolder in folder.Folder )
                    courses.AddRange( GetCourses( subFolder, folderName + subFolder.Name + "\\" ) );

            return courses.ToArray();
        }

        /// <summary>
        /// Overwrites GpxFileOut; any failure only shows a message box.
        /// </summary>
        private void WriteGpx( gpxType gpx )
        {
            StreamWriter sw = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer( typeof( gpxType ) );
                sw = new StreamWriter( _config.GpxFileOut );
                serializer.Serialize( sw, gpx );
            }
            catch
            {
                MessageBox.Show( Program.MainFrm, "An Error occured trying to write the CRS file", "Error" );
            }
            finally
            {
                if( sw != null ) sw.Close();
            }
        }        
    }

    /// <summary>
    /// Summary of one course as returned by GetCourses, for listing and selecting by Name.
    /// </summary>
    public class CourseInfo
    {
        public string Name;
        public string Folder;
        public int Count;
        public TimeSpan Duration;
        /// <summary>
        /// Sum of the laps' DistanceMeters, so it is in meters.
        /// </summary>
        public double Length;
    }
}
