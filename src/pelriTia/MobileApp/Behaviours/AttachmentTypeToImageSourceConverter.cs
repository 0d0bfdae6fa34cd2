using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon of an attachment, chosen by its file type (an extension, with or without the dot).
    /// </summary>
    public class AttachmentTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new AttachmentFileToImageSourceConverter().Convert("." + (value as string ?? string.Empty).TrimStart('.'), targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
