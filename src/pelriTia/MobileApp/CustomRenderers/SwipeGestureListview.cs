using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A ListView that reports right swipes over it; a platform renderer raises the event, and
    /// none runs here.
    /// </summary>
    public class SwipeGestureListview : ListView
    {
        public event EventHandler SwipeRight;

        public SwipeGestureListview()
        {
        }

        public SwipeGestureListview([Parameter("CachingStrategy")] ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
        }

        /// <summary>Measures the shown rows again, after a row grew or shrank.</summary>
        public void ForceNativeTableUpdate()
        {
            foreach (var cell in ((ITemplatedItemsView<Cell>)this).TemplatedItems)
                cell.ForceUpdateSize();
        }
    }
}
