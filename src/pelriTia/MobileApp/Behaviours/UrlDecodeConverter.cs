/*
 * Reduces a URL-encoded path to just its file name for display. For example,
 * "docs%5Creport%20v2.pdf" decodes to a backslash path, which is normalised and gives "report
 * v2.pdf".
 */
using pelriTia.MobileApp;
using System.Globalization;
using System.IO;
using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    public class UrlDecodeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values, including null, pass through unchanged.
            if (value is string path)
            {
                // Decode the URL and replace backslashes with forward slashes
                return Path.GetFileName(Uri.UnescapeDataString(path).Replace("\\", "/"));
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way binding is supported, so a two-way binding throws here.
            throw new NotSupportedException();
        }
    }
}
