using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A Picker drawn with a border and a drop-down image (the platform renderer draws them).
    /// </summary>
    public class PickerWithBorder : Picker
    {
        public string Image { get; set; }
    }
}
