using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A WebView that reports left and right swipes over it (the platform renderer raises them).
    /// </summary>
    public class SwipeGestureWebView : WebView
    {
        public event EventHandler SwipeLeft;
        public event EventHandler SwipeRight;

        public void RaiseSwipeLeft() => SwipeLeft?.Invoke(this, EventArgs.Empty);
        public void RaiseSwipeRight() => SwipeRight?.Invoke(this, EventArgs.Empty);
    }
}
