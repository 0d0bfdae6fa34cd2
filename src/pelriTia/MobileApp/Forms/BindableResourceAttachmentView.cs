/*
 * Holds one attachment's file name and path for a resource's file list; each is set through
 * RaiseAndSetIfChanged, so a change reaches the view.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourceAttachmentView : BindableViewBase
    {
        string _fileName;
        public string FileName
        {
            get => _fileName;
            set => this.RaiseAndSetIfChanged(ref _fileName, value);
        }

        string _filePath;
        public string FilePath
        {
            get => _filePath;
            set => this.RaiseAndSetIfChanged(ref _filePath, value);
        }
    }
}
