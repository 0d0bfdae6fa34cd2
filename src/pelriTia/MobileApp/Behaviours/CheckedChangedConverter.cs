using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>The CheckedChanged event's new state, for a command that takes it.</summary>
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
