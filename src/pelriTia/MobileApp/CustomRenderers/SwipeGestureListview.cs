using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A ListView that reports left and right swipes over it (the platform renderer raises them).
    /// </summary>
    public class SwipeGestureListview : ListView
    {
        public event EventHandler SwipeLeft;
        public event EventHandler SwipeRight;

        public SwipeGestureListview()
        {
        }

        public SwipeGestureListview(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
        }

        public void RaiseSwipeLeft() => SwipeLeft?.Invoke(this, EventArgs.Empty);
        public void RaiseSwipeRight() => SwipeRight?.Invoke(this, EventArgs.Empty);
    }
}
