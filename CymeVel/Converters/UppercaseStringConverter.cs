/*
 * Upper-cases a bound string using the current culture's rules; converting back always returns
 * null.
 */
using System;
using System.Globalization;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public class UppercaseStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string item = value as string;

            // Non-string values fail the cast and become null here, so null, empty and non-string
            // inputs all come back as the original value.
            if (string.IsNullOrEmpty(item))
            {
                return value;
            }
            return item.ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // do nothing as value is not needed
            return null;
        }
    }
}
