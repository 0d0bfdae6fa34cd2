using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The colour of a conduct summary: green for merits, red for demerits, grey for any other
    /// kind.
    /// </summary>
    public class ConductColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value?.ToString().ToLowerInvariant())
            {
                case "merit":
                    return Color.FromHex("#2E7D32");
                case "demerit":
                    return Color.FromHex("#C62828");
                default:
                    return Color.Gray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
