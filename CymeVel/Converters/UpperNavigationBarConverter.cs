/*
 * Gives the top navigation bar a height of 10% of the app's screen height, or a fixed 60 while no
 * main page has been set.
 */
using Acr.UserDialogs;
using System;
using System.Globalization;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Converters
{
    [ExcludeFromCoverage]
    public class UpperNavigationBarConverter : IValueConverter
    {
        public UpperNavigationBarConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Before the application has a main page, the result is the int 60 rather than the
            // float returned otherwise.
            if (Application.Current.MainPage == null)
            {
                return 60;
            }

            var screenHeight = App.ScreenHeight;
            // A screen height of 800 gives about 80.
            float result = 0.1f * screenHeight;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // do nothing as value is not needed
            return null;
        }
    }
}
