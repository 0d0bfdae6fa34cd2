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

        // Where and how long a loaded image is kept; this stand-in keeps nothing.
        public CacheType? CacheType { get; set; }
        public TimeSpan? CacheDuration { get; set; }
    }
}
