using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon of an attachment, by its extension type ("pdf" gives pdf_icon.png).
    /// </summary>
    public class AttachmentTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile((string.IsNullOrEmpty(value as string) ? "file" : ((string)value).TrimStart('.').ToLowerInvariant()) + "_icon.png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
