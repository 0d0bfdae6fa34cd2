using System;

namespace pelriTia.MobileApp.Helpers
{
    public static class GlobalFunction
    {
        /// <summary>The given moment as the phone's local time (a time without a zone is taken as local).</summary>
        public static DateTime GetTimeForCurrentTimeZone(DateTime dateTime)
        {
            return dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
        }
    }
}
