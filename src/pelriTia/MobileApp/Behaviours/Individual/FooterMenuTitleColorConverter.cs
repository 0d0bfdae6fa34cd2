/*
 * Colours a footer menu title by its selected flag. True uses the app theme colour, while false,
 * null or any non-boolean value uses the fixed hex colour.
 */
using System;
using System.Globalization;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class FooterMenuTitleColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type test stands in for a plain cast, so a non-boolean binding falls through to
            // the default colour instead of throwing.
            if (value is bool)
            {
                var result = (bool)value;
                return (!result) ? Color.FromHex("#a5a6a7") : AppSettings.Current.Settings.ThemeColor;
            }
            return Color.FromHex("#a5a6a7");
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }

}
