using System;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon beside an attachment: opened once it is downloaded, else the download icon.
    /// </summary>
    public class AttachmentFileStatusToSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile(value is bool downloaded && downloaded ? "open_icon.png" : "download_icon.png");
        }

        /// <summary>The icon does not change the status.</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
