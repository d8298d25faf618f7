/*
 * Formats dates as US-English text, either as full month and year, or as abbreviated month and
 * two-digit day with the ordinal suffix from Friendly.
 */
using System.Globalization;
using CymeVel.Common;
using CymeVel.Helpers;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public static class DateConverter
    {
        public static string GetDateTimeShortFormat(System.DateTime dateTime)
        {
            return dateTime.ToString("MMMM yyyy", new CultureInfo("en-US"));
        }
        public static string GetDateTimeShortFormatWithDay(System.DateTime dateTime)
        {
            // Day 3 of March gives "Mar 03rd", then a space and the year.
            return dateTime.ToString("MMM dd", new CultureInfo("en-US")) + dateTime.Friendly() + " " + dateTime.Year;
        }
        public static string GetDateTimeShortFormatFriendly(System.DateTime dateTime)
        {
            return dateTime.ToString("MMM dd", new CultureInfo("en-US")) + dateTime.Friendly();
        }
    }
}
