// Stand-in for Microsoft.AppCenter.Crashes (not served on NuGet), the crash-report service: a
// tracked error is written to standard error instead of being sent, with only the member this app
// calls.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception)
        {
            Console.Error.WriteLine("tracked error: " + exception);
        }
    }
}
