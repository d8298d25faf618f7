/*
 * Gives a binding the bottom navigation bar height as 8% of the app's screen height, whatever
 * value is bound; converting back always returns null.
 */
using Acr.UserDialogs;
using System;
using System.Globalization;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public class BottomNavigationBarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var screenHeight = App.ScreenHeight;
            // A screen height of 800 gives about 64.
            float result = 0.08f * screenHeight;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // do nothing as value is not needed
            return null;
        }
    }
}
