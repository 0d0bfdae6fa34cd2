using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A ScrollView that reports right swipes over it; a platform renderer raises the event, and
    /// none runs here.
    /// </summary>
    public class SwipeGestureScrollView : ScrollView
    {
        public event EventHandler SwipeRight;
    }
}
