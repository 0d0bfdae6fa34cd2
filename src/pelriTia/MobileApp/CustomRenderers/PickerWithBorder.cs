using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A Picker drawn with a border and a drop-down image (the platform renderer draws them).
    /// </summary>
    public class PickerWithBorder : Picker
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(PickerWithBorder));

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}
