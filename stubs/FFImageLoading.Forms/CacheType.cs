// Stand-in for FFImageLoading.Forms (not served on NuGet): where a loaded picture is cached.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None
    }
}
