using System;
using System.Globalization;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon of an attachment's download state: to download, downloading, or on the device.
    /// </summary>
    public class AttachmentFileStatusToSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as FileStatus?)
            {
                case FileStatus.Downloading:
                    return ImageSource.FromFile("downloading_icon.png");
                case FileStatus.Downloaded:
                    return ImageSource.FromFile("downloaded_icon.png");
                default:
                    return ImageSource.FromFile("download_icon.png");
            }
        }

        /// <summary>The icon never changes the download state (pages bind it two-way).</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
