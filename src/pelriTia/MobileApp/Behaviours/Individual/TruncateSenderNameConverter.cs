/*
 * Shortens a sender name when the main page is no wider than TextResource.DeviceMaxPortraitSize.
 * Names longer than TextResource.SenderValueMaxLength are cut to that length and get "..."
 * appended. Wider pages show the full text.
 */
using System;
using System.Globalization;
using System.Linq;
using pelriTia.MobileApp;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class TruncateSenderNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both limits are stored as text resources and parsed with Convert.ToInt32 on each
            // call. For example, with a limit of 10, "ABCDEFGHIJKL" becomes "ABCDEFGHIJ...".
            if (Application.Current.MainPage.Width <= System.Convert.ToInt32(TextResource.DeviceMaxPortraitSize))
            {
                return Enumerable.Count(value.ToString().ToCharArray()) <= System.Convert.ToInt32(TextResource.SenderValueMaxLength) ? value.ToString() : value.ToString().Substring(0, System.Convert.ToInt32(TextResource.SenderValueMaxLength)) + "...";
            }
            else
            {
                return value.ToString();
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
   
}
