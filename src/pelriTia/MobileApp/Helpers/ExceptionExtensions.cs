using System;
using Microsoft.AppCenter.Crashes;

namespace pelriTia.MobileApp.Helpers
{
    public static class ExceptionExtensions
    {
        /// <summary>Reports an error that the caller handles to the crash-report service.</summary>
        public static void Error(this Exception exception)
        {
            Crashes.TrackError(exception);
        }
    }
}
