using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// An Entry drawn without its underline (the platform renderer removes it).
    /// </summary>
    public class NoUnderlineEntry : Entry
    {
    }
}
