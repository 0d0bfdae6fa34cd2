using System;
using System.Globalization;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>The icon beside an attachment: download, downloading or open.</summary>
    public class AttachmentFileStatusToSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value is FileStatus status ? status : FileStatus.Downloadable)
            {
                case FileStatus.Downloading:
                    return ImageSource.FromFile("downloading_icon.png");
                case FileStatus.Downloaded:
                    return ImageSource.FromFile("open_file_icon.png");
                default:
                    return ImageSource.FromFile("download_icon.png");
            }
        }

        /// <summary>The page binds the icon both ways; an icon never changes the status.</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
