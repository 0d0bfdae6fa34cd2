// Stand-in for Xam.Plugin.Media (Plugin.Media, not served on NuGet for this platform): picking a
// photo gives the file whose path the phone was started with (PhoneHost --pick PATH sets
// PLUGIN_MEDIA_PICK); without one the user picked nothing.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }

    public interface IMedia
    {
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    public static class CrossMedia
    {
        public const string PickedFileVariable = "PLUGIN_MEDIA_PICK";

        public static IMedia Current { get; } = new PhoneMedia();

        class PhoneMedia : IMedia
        {
            public Task<MediaFile> PickPhotoAsync()
            {
                string path = Environment.GetEnvironmentVariable(PickedFileVariable);
                return Task.FromResult(string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new MediaFile(path));
            }
        }
    }
}
