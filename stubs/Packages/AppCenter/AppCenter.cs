// Stands in for the Microsoft.AppCenter, .Analytics and .Crashes packages (not served here): the
// analytics and crash reporting service. It keeps nothing and sends nothing.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception)
        {
        }
    }
}
