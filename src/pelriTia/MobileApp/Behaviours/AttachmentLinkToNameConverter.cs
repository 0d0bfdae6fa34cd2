/*
 * Turns an attachment link into the file name to display.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>The file name at the end of an attachment's link.</summary>
    public class AttachmentLinkToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var link = value as string ?? string.Empty;
            return Uri.TryCreate(link, UriKind.Absolute, out Uri uri) ? Path.GetFileName(uri.LocalPath) : Path.GetFileName(link);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
