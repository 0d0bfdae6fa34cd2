/*
 * Turns a boolean flag into a highlight colour. True returns the theme colour from the current
 * AppSettings, and false or null returns Transparent, so nothing is drawn.
 */
using System;
using System.Globalization;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class CalendarTodayHighlightColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(bool)value)
            {
                return Color.Transparent;
            }
            // The setting is read on every conversion, so a theme change takes effect the next
            // time the binding refreshes.
            return AppSettings.Current.Settings.ThemeColor;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }

}
