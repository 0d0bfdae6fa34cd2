using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The colour of an attendance type from its colour code ("#2E7D32"); no code, no colour.
    /// </summary>
    public class AttendanceTypeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string code && code.Length > 0 ? Color.FromHex(code) : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
