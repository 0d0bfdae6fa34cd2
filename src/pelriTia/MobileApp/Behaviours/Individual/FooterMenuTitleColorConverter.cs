using System;
using System.Globalization;
using pelriTia.MobileApp.Forms;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    /// <summary>
    /// Footer menu title uses the theme colour when active and grey when inactive or not a bool.
    /// </summary>
    public class FooterMenuTitleColorConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                var result = (bool)value;
                return (!result) ? Microsoft.Maui.Graphics.Color.FromArgb("#a5a6a7") : Microsoft.Maui.Graphics.Color.FromArgb(AppSettings.Current.Settings.ThemeColor);
            }
            return Microsoft.Maui.Graphics.Color.FromArgb("#a5a6a7");
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }

}
