using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// A formatted date of today shows as "Today" and its time; other dates are shown as they come.
    /// </summary>
    public class TodaysDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string text && DateTime.TryParse(text, culture, DateTimeStyles.None, out var date) && date.Date == DateTime.Today)
                return "Today " + date.ToString("h:mm tt", culture);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
