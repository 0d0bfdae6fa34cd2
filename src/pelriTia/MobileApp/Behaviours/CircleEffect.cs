using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// Clips an element to a circle, drawn by the platform's effect of this name; with none, the
    /// element shows unclipped.
    /// </summary>
    public class CircleEffect : RoutingEffect
    {
        public CircleEffect() : base("pelriTia.CircleEffect")
        {
        }
    }
}
