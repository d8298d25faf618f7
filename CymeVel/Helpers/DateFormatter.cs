/*
 * Extension method that supplies the English ordinal suffix for a date's day of month;
 * DateConverter appends it to build text such as "Mar 22nd".
 */
using System;
using CymeVel.Common;

namespace CymeVel.Helpers
{
    [ExcludeFromCoverage]
    public static class DateFormatter
    {
        public static string Friendly(this DateTime dt)
        {
            // Days 11, 12 and 13 are not listed, so they fall to the default and get "th".
            switch (dt.Day)
            {
                case 1:
                case 21:
                case 31:
                    return "st";
                case 2:
                case 22:
                    return "nd";
                case 3:
                case 23:
                    return "rd";
                default:
                    return "th";
            }
        }
    }
}
