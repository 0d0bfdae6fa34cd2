// Stand-in for Rg.Plugins.Popup (not served on NuGet): only the members this app calls.
using System;

namespace Rg.Plugins.Popup.Enums
{
    /// <summary>Which sides of a popup get the system padding.</summary>
    [Flags]
    public enum PaddingSide
    {
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        All = Left | Top | Right | Bottom,
    }

    /// <summary>Where a moving popup animation starts or ends.</summary>
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom,
    }
}
