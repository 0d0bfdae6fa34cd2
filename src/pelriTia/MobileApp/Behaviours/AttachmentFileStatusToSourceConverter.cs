using System;
using System.Globalization;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon beside an attachment that tells whether it can be downloaded, is being
    /// downloaded or is on the phone.
    /// </summary>
    public class AttachmentFileStatusToSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value is FileStatus status ? status : FileStatus.Downloadable)
            {
                case FileStatus.Downloading:
                    return ImageSource.FromFile("downloading_icon.png");
                case FileStatus.Downloaded:
                    return ImageSource.FromFile("downloaded_icon.png");
                default:
                    return ImageSource.FromFile("download_icon.png");
            }
        }

        /// <summary>The icon never changes the status (the pages bind it TwoWay).</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
