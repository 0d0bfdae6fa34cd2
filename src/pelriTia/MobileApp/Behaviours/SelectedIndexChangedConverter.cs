using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// For EventToCommandBehavior on a Picker's SelectedIndexChanged: the event carries no index,
    /// so the behaviour passes the picker as the parameter and this returns its selected item.
    /// </summary>
    public class SelectedIndexChangedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (parameter as Picker)?.SelectedItem;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
