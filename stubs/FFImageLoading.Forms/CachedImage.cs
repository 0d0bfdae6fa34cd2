// Stand-in for FFImageLoading.Forms (not served on NuGet): a cached image is a Xamarin.Forms
// Image that shows its Source; only the members this app uses.
using System;
using FFImageLoading.Cache;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        /// <summary>Where the loaded image is kept; nothing is loaded here, so nothing is kept.</summary>
        public CacheType? CacheType { get; set; }

        public TimeSpan? CacheDuration { get; set; }
    }

    /// <summary>An image source from its text (a file name or an address), as XAML gives it.</summary>
    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString(value);
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None
    }
}
