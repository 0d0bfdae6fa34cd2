// Stand-in for Xamarin.Forms.Bootstrap.Icons (not served on NuGet): an icon-font image source whose Icon is the glyph's
// code point; only the members this app uses.
using Xamarin.Forms;

namespace Xamarin.Forms.Bootstrap.Icons
{
    public class IconSource : FontImageSource
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(int), typeof(IconSource), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((IconSource)bindable).Glyph = char.ConvertFromUtf32((int)newValue));

        public int Icon
        {
            get => (int)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }
}
