using Xamarin.Forms;

namespace pelriTia.MobileApp.Controls
{
    /// <summary>An entry drawn without its underline (a platform renderer's job; here a plain Entry).</summary>
    public class NoUnderlineEntry : Entry
    {
    }
}
