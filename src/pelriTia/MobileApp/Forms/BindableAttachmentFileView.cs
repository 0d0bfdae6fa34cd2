/*
 * Describes one attached file for binding: its parent record's id, its display and file names, a
 * device path and a file path, its extension, a per-instance identifier and its status. Each
 * property setter notifies the view through RaiseAndSetIfChanged when its value changes.
 */
using pelriTia.MobileApp.Helpers;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAttachmentFileView : BindableViewBase
    {
        /// <summary>
        /// The id of the record this file belongs to, which is 0 until set.
        /// </summary>
        int _parentFieldId;
        public int ParentFieldId
        {
            get => _parentFieldId;
            set => this.RaiseAndSetIfChanged(ref _parentFieldId, value);
        }

        string _displayName;
        public string DisplayName
        {
            get => _displayName;
            set => this.RaiseAndSetIfChanged(ref _displayName, value);
        }

        string _fileName;
        public string FileName
        {
            get => _fileName;
            set => this.RaiseAndSetIfChanged(ref _fileName, value);
        }

        /// <summary>
        /// FileDevicePath and FilePath are kept separately, and nothing here fills one from the
        /// other.
        /// </summary>
        string _fileDevicePath;
        public string FileDevicePath
        {
            get => _fileDevicePath;
            set => this.RaiseAndSetIfChanged(ref _fileDevicePath, value);
        }

        string _filePath;
        public string FilePath
        {
            get => _filePath;
            set => this.RaiseAndSetIfChanged(ref _filePath, value);
        }

        string _extensionType;
        public string ExtensionType
        {
            get => _extensionType;
            set => this.RaiseAndSetIfChanged(ref _extensionType, value);
        }

        /// <summary>Tells this attachment from the others of a list.</summary>
        public string FileGuid { get; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// Holds FileStatus's default value until it is set.
        /// </summary>
        FileStatus _fileStatus;
        public FileStatus FileStatus
        {
            get => _fileStatus;
            set => this.RaiseAndSetIfChanged(ref _fileStatus, value);
        }
    }
}
