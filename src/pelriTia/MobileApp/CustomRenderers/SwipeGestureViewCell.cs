using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A list cell whose swipes a platform renderer passes to its list; none runs here.
    /// </summary>
    public class SwipeGestureViewCell : ViewCell
    {
    }
}
