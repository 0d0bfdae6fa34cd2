/*
 * Picks the font attributes of a message title from its read flag for a binding; converting back
 * is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// An unread message (IsRead false) has its title in bold.
    /// </summary>
    public class TitleFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boolean true gives None; false, null or any non-boolean value gives Bold.
            return value is bool isRead && isRead ? FontAttributes.None : FontAttributes.Bold;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
