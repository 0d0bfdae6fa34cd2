// Stand-in for FFImageLoading's cache kinds (FFImageLoading.Cache): only the members this app uses.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        None
    }
}
