using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A WebView that a platform renderer sizes to the height of its content; none runs here.
    /// </summary>
    public class AutoWebView : SwipeGestureWebView
    {
    }
}
