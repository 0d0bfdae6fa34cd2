using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A WebView that grows to the height of its content (the platform renderer measures it).
    /// </summary>
    public class AutoWebView : WebView
    {
    }
}
