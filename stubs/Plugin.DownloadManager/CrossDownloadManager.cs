// Stand-in for Plugin.DownloadManager (not served on NuGet): a download is an HTTP GET whose
// answer is written to the phone's Downloads folder (under $XDG_DATA_HOME, else the temp folder).
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Plugin.DownloadManager.Abstractions
{
    public enum DownloadFileStatus
    {
        INITIALIZED,
        RUNNING,
        COMPLETED,
        FAILED
    }

    public interface IDownloadFile : INotifyPropertyChanged
    {
        string Url { get; }
        DownloadFileStatus Status { get; }
        string StatusDetails { get; }
    }

    public interface IDownloadManager
    {
        IDownloadFile CreateDownloadFile(string url);
        void Start(IDownloadFile file, bool mobileNetworkAllowed = true);
    }
}

namespace Plugin.DownloadManager
{
    using Plugin.DownloadManager.Abstractions;

    public static class CrossDownloadManager
    {
        public static IDownloadManager Current { get; } = new PhoneDownloadManager();

        class DownloadFile : IDownloadFile
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public string Url { get; set; }
            public DownloadFileStatus Status { get; private set; }
            public string StatusDetails { get; private set; }

            public void SetStatus(DownloadFileStatus status, string details = null)
            {
                Status = status;
                StatusDetails = details;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status)));
            }
        }

        class PhoneDownloadManager : IDownloadManager
        {
            static readonly HttpClient Client = new HttpClient();

            public IDownloadFile CreateDownloadFile(string url) => new DownloadFile { Url = url };

            public void Start(IDownloadFile file, bool mobileNetworkAllowed = true)
            {
                var download = (DownloadFile)file;
                download.SetStatus(DownloadFileStatus.RUNNING);
                Task.Run(async () =>
                {
                    try
                    {
                        byte[] content = await Client.GetByteArrayAsync(download.Url);
                        string folder = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME") ?? Path.GetTempPath(), "Downloads");
                        Directory.CreateDirectory(folder);
                        await File.WriteAllBytesAsync(Path.Combine(folder, Path.GetFileName(new Uri(download.Url).LocalPath)), content);
                        download.SetStatus(DownloadFileStatus.COMPLETED);
                    }
                    catch (Exception ex)
                    {
                        download.SetStatus(DownloadFileStatus.FAILED, ex.Message);
                    }
                });
            }
        }
    }
}
