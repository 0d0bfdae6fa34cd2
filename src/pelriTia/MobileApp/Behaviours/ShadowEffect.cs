using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// A drop shadow under an element, drawn by the platform's effect of this name; with none,
    /// the element shows without it.
    /// </summary>
    public class ShadowEffect : RoutingEffect
    {
        public float Opacity { get; set; }
        public float Blur { get; set; }
        public Color ShadowColor { get; set; }
        public Color Color { get; set; }
        public float Scale { get; set; }

        public ShadowEffect() : base("pelriTia.ShadowEffect")
        {
        }
    }
}
