// Stand-in for FFImageLoading.Transformations (not served on NuGet): crops a cached image to a
// circle. The phone stand-in draws no pictures, so it only names itself.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public string Key => "CircleTransformation";
    }
}
