using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>A check box's CheckedChanged: its new state, for a command that takes it.</summary>
    public class CheckedChangedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as CheckedChangedEventArgs)?.Value ?? false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
