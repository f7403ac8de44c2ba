namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Date formats of the timeline and the logs.
    /// </summary>
    public static class DateFormat
    {
        public const string Timeline = "HH:mm";
        public const string TimelineSection = "dddd d MMMM yyyy";
        public const string TimelineSectionShort = "dd/MM/yy";
        public const string ErrorLog = "dd/MM/yyyy HH:mm:ss";
        public const string ErrorLogShort = "HH:mm:ss";
        public const string ErrorLogSticky = "dddd d MMMM yyyy";
    }
}
