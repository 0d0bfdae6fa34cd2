using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// An Editor drawn without its border (the platform renderer removes it).
    /// </summary>
    public class BorderlessEditor : Editor
    {
    }
}
