/*
 * Turns a bound value into a suffix for an agenda title. A non-blank value such as "Maths" becomes
 * " for Maths", while null, empty or whitespace-only text gives an empty string, so nothing is
 * appended.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class AgendaTitleAppendConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string returnVal = string.Empty;
            if (value != null && !string.IsNullOrWhiteSpace(System.Convert.ToString(value)))
            {
                returnVal = " for " + value;
            }
            return returnVal;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }

}
