using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Names the XAML attribute that a constructor parameter takes, as CachingStrategy on the
    /// SwipeGestureListview constructor. The XAML compiler looks for an attribute of this full
    /// name, and Xamarin.Forms' own is internal to it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
