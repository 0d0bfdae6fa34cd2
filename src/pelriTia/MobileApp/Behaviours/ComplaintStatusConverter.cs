using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The state of a complaint as its badge shows it: the portal's status name in capitals.
    /// </summary>
    public class ComplaintStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string)?.ToUpperInvariant();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
