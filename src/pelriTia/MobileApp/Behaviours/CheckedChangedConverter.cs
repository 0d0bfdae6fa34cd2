using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// For EventToCommandBehavior on a CheckBox's CheckedChanged: the new checked state.
    /// </summary>
    public class CheckedChangedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as CheckedChangedEventArgs)?.Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
