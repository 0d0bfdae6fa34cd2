/*
 * Chooses an icon name for a sent message's status flag: false gives "tick_green" and true gives
 * "exclamatory_mark".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    class SentMessageStatusToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast without a null check, so the binding has to supply a bool.
            if (!(bool)value)
            {
                return "tick_green";
            }
            return "exclamatory_mark";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
