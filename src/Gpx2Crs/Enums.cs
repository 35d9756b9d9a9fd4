/*
 * Named option sets; the form maps its three speed radio buttons onto SpeedOption's three values.
 */
namespace Gpx2Crs
{
    public enum SpeedOption
    {
        OriginalTime,
        AdjustTime,
        AdjustTimePercentage
    }

    public enum SpeedUnit
    {
        KmPerHour
    }

    public enum Unit
    {
        Automatic
    }

    public enum ActivityType
    {
        Biking
    }
}
