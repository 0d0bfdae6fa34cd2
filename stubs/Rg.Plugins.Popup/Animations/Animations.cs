// Stand-in for Rg.Plugins.Popup (not served on NuGet): only the members this app calls.
// Animation settings are kept so XAML can set them; nothing is animated (there is no renderer).
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    /// <summary>Marker for the animation a popup uses when it is shown and hidden.</summary>
    public interface IPopupAnimation
    {
    }
}

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>Fades the popup in and out (settings only).</summary>
    public class FadeAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
    }

    /// <summary>Moves the popup in and out (settings only).</summary>
    public class MoveAnimation : FadeAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;
        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Bottom;
    }

    /// <summary>Scales the popup in and out (settings only).</summary>
    public class ScaleAnimation : MoveAnimation
    {
        public ScaleAnimation()
        {
            PositionIn = MoveAnimationOptions.Center;
            PositionOut = MoveAnimationOptions.Center;
        }

        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
    }
}
