/*
 * Tells a binding whether a date falls on the device's current day.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// True for a date of today.
    /// </summary>
    public class DateIsTodayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compares date parts only, so 23:59 today is true and midnight tomorrow false; null
            // or a non-DateTime gives false.
            return value is DateTime date && date.Date == DateTime.Today;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
