using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A WebView that reports right swipes over it; a platform renderer raises the event, and
    /// none runs here.
    /// </summary>
    public class SwipeGestureWebView : WebView
    {
        public event EventHandler SwipeRight;
    }
}
