/*
 * Shows a dash in place of a null bound value and passes every other value through unchanged,
 * including an empty string; converting back always returns null.
 */
using System;
using System.Globalization;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public class EmptyStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "-";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // do nothing as value is not needed
            return null;
        }
    }
}
