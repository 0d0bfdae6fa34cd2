/*
 * Maps a boolean selected flag to a text colour: true gives White, and false or null gives the
 * fixed hex colour.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class CalendarSelectedColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is checked before the cast, so an unset binding does not throw.
            if (value == null || !(bool)value)
            {
                return Color.FromHex("#707070");
            }
            return Color.White;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }

}
