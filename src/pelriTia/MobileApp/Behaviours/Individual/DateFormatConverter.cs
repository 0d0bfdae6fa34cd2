/*
 * Formats a bound date as a long date prefixed by the converter parameter. For example, parameter
 * "Due" gives "Due " followed by the day name, month name, two-digit day and four-digit year.
 */
using pelriTia.Common.Helpers.Extensions;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class DateFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or a ToDateTime call that throws, returns DateTime.MinValue instead of
            // text.
            try
            {
                if (value != null)
                {
                    // ToString without a provider uses the current thread culture for day and
                    // month names, not the culture argument.
                    string dateStr = value.ToDateTime().ToString("dddd, MMMM dd, yyyy");
                    return parameter + " " + dateStr;
                }
                return DateTime.MinValue;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
