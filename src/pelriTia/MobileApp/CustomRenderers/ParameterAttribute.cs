using System;

namespace Xamarin.Forms
{
    /// <summary>
    /// Names the XAML attribute that a constructor parameter takes, as Xamarin.Forms' own
    /// (internal) attribute does for ListView(CachingStrategy). The XAML compiler knows it by
    /// this full name; with it a ListView subclass takes CachingStrategy="..." in XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
