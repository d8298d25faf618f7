/*
 * Gives a binding a card width of 60% of the app's screen width, whatever value is bound;
 * converting back always returns null.
 */
using System;
using System.Globalization;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public class CardWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var screenWidth = App.ScreenWidth;
            // A screen width of 400 gives about 240.
            float result = 0.6f * screenWidth;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // do nothing as value is not needed
            return null;
        }

    }
}
