using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A WebView whose height follows its content (the platform renderer measures it).
    /// </summary>
    public class AutoWebView : WebView
    {
    }
}
