#pragma warning disable 1591

namespace pelriTia.MobileApp {
    /// <summary>
    /// Application-level type for accessing app resources, which are defined
    /// in pelriTia.MobileApp/Resources directory.
    /// </summary>
    public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
    }
}
#pragma warning restore 1591
