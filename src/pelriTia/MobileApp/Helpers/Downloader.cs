using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// Files from the portal kept on the phone: where each one is stored (by its name, in the
    /// app's download folder) and its download there.
    /// </summary>
    public class Downloader
    {
        static readonly HttpClient _client = new HttpClient();

        /// <summary>The app's download folder in the user's local data.</summary>
        public static Downloader CaiCache { get; } = new Downloader(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "pelriTia.MobileApp", "Downloads"));

        readonly string _folder;

        public Downloader(string folder)
        {
            _folder = folder;
        }

        public string GetDownloadPath(Uri url)
        {
            return Path.Combine(_folder, Path.GetFileName(url.LocalPath));
        }

        /// <summary>Stores the file at url under path; a refusal of the server throws.</summary>
        public async Task Download(Uri url, string path)
        {
            var content = await _client.GetByteArrayAsync(url);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            await File.WriteAllBytesAsync(path, content);
        }
    }
}
