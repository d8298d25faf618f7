using System;
using System.Collections.Generic;

namespace CymeVel.Common
{
    /// <summary>
    /// Lets an action through once per key within a short window, so a double tap runs it once.
    /// The window is read from SystemTime, so a test can step past it.
    /// </summary>
    public static class EventDebouncer
    {
        private static readonly TimeSpan Window = TimeSpan.FromMilliseconds(500);
        private static readonly Dictionary<string, DateTime> LastRuns = new Dictionary<string, DateTime>();

        /// <summary>
        /// True when the action named eventName may run now; false within the window after the last run.
        /// </summary>
        public static bool ShouldBounce(string eventName)
        {
            var now = SystemTime.Current;

            lock (LastRuns)
            {
                if (LastRuns.TryGetValue(eventName ?? string.Empty, out var last) && now - last < Window)
                {
                    return false;
                }

                LastRuns[eventName ?? string.Empty] = now;
                return true;
            }
        }
    }
}
