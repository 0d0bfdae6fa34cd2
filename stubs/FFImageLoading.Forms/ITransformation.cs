// Stand-in for FFImageLoading's transformation contract (not served on NuGet): what a cached
// image's Transformations list holds. The phone stand-in draws no pictures, so a transformation
// only names itself.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }
}
