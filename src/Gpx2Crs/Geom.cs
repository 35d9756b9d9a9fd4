using System;

namespace Gpx2Crs
{
    public static class Geom
    {
        const double DegreesToRadians = Math.PI / 180;

        // great circle range in nautical miles (minutes of arc) and initial bearing in degrees
        public static void CalcRangeBearingGC(double lat1, double lon1, double lat2, double lon2, out double range, out double bearing)
        {
            double phi1 = lat1 * DegreesToRadians;
            double phi2 = lat2 * DegreesToRadians;
            double deltaLon = (lon2 - lon1) * DegreesToRadians;

            double sinHalfLat = Math.Sin((phi2 - phi1) / 2);
            double sinHalfLon = Math.Sin(deltaLon / 2);
            double a = sinHalfLat * sinHalfLat + Math.Cos(phi1) * Math.Cos(phi2) * sinHalfLon * sinHalfLon;
            range = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a))) / DegreesToRadians * 60;

            bearing = Math.Atan2(Math.Sin(deltaLon) * Math.Cos(phi2),
                Math.Cos(phi1) * Math.Sin(phi2) - Math.Sin(phi1) * Math.Cos(phi2) * Math.Cos(deltaLon)) / DegreesToRadians;
            if (bearing < 0)
                bearing += 360;
        }

        public static double Interpolate(double x0, double x1, double y0, double y1, double x)
        {
            return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
        }

        // difference of two bearings, folded into -180..180
        public static double DeltaBearing(double bearing1, double bearing2)
        {
            double delta = bearing1 - bearing2;

            while (delta > 180)
                delta -= 360;
            while (delta < -180)
                delta += 360;

            return delta;
        }

        // side of the turn at point 2 (x east, y north): greater than 0 for a right turn, less than 0 for a left turn
        public static int LeftRight(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            return Math.Sign((y2 - y1) * (x3 - x2) - (x2 - x1) * (y3 - y2));
        }
    }
}
