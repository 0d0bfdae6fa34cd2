/*
 * Strips markup from text for display.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The text of an HTML fragment without its tags.
    /// </summary>
    public class HtmlTagRemoverConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Removes each span from "<" to the next ">", so "<p>A &amp; B</p>" gives "A &amp; B".
            // Entities stay encoded, and null gives "".
            return Regex.Replace(value as string ?? string.Empty, "<[^>]*>", string.Empty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
