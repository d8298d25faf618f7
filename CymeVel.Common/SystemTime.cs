using System;

namespace CymeVel.Common
{
    /// <summary>
    /// The clock the app reads instead of DateTime.Now, so a test can set the time it sees.
    /// </summary>
    public static class SystemTime
    {
        public static Func<DateTime> Now = () => DateTime.Now;

        public static DateTime Current => Now();
    }
}
