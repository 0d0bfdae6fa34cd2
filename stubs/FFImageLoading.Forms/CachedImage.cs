// Stand-in for FFImageLoading.Forms (not served on NuGet): a cached image is a Xamarin.Forms
// Image that shows its Source; only the members this app uses.
using System.Collections.Generic;
using FFImageLoading.Work;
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

        /// <summary>The transformations applied to the picture before it is shown.</summary>
        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        /// <summary>Where a loaded picture is kept (the phone draws none, so nothing is kept).</summary>
        public FFImageLoading.Cache.CacheType CacheType { get; set; }

        public System.TimeSpan CacheDuration { get; set; }
    }
}
