/*
 * Loads the selected child's time table from the portal and turns its file into an attachment that
 * the page can open or download. The constructor wires the two commands and starts GetStudentData.
 * The load sets SelectedAttachment, which the download command reads later, and the
 * IsFileAvailable and NoDataExist flags, which choose between the file and the no-data view.
 */
using System;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's time table from the portal: its file, opened or downloaded from the
    /// page; choosing another child loads that child's.
    /// </summary>
    public class TimeTableForm : ViewModelBase
    {
        #region Variable(s)

        StudentTimeTableView _studentTimeTable;
        BindableAttachmentFileView _selectedAttachment;
        bool _isFileAvailable;
        bool _noDataExist;

        #endregion Variable(s)

        #region Command(s)

        public ICommand AttachmentClickCommand { get; set; }

        public ICommand DownloadTappedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public StudentTimeTableView StudentTimeTable
        {
            get => _studentTimeTable;
            set => this.RaiseAndSetIfChanged(ref _studentTimeTable, value);
        }

        public BindableAttachmentFileView SelectedAttachment
        {
            get => _selectedAttachment;
            set => this.RaiseAndSetIfChanged(ref _selectedAttachment, value);
        }

        public bool IsFileAvailable
        {
            get => _isFileAvailable;
            set => this.RaiseAndSetIfChanged(ref _isFileAvailable, value);
        }

        public bool NoDataExist
        {
            get => _noDataExist;
            set => this.RaiseAndSetIfChanged(ref _noDataExist, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public TimeTableForm(IScreen hostscreen = null) : base(hostscreen)
        {
            AttachmentClickCommand = new Command<string>(AttachmentClicked);
            // The download always uses SelectedAttachment from the last load, whose status was set
            // to Downloadable.
            DownloadTappedCommand = new Command<string>(async filePath => await HelperMethods.DownloadAttachment(SelectedAttachment, PageTitle));
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the time table of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                var timeTable = await ApiHelper.GetObject<StudentTimeTableView>(string.Format(TextResource.TimeTableApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                StudentTimeTable = timeTable;
                // An attachment is built even when the portal returns null; its name and path are
                // then null, and IsFileAvailable is false.
                SelectedAttachment = new BindableAttachmentFileView
                {
                    FileName = timeTable?.TimeTableFileName,
                    FilePath = timeTable?.TimeTableFilePath,
                    FileStatus = FileStatus.Downloadable
                };
                // Exactly one of the two flags is true: a non-empty file path shows the file, and
                // a null or empty path shows the no-data view.
                IsFileAvailable = !string.IsNullOrEmpty(timeTable?.TimeTableFilePath);
                NoDataExist = !IsFileAvailable;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command / Button Clicked(s)

        void AttachmentClicked(string filePath)
        {
            // A null or empty path does nothing; any other path goes to OpenWebsiteLinks with the
            // page title and host screen.
            if (!string.IsNullOrEmpty(filePath))
            {
                HelperMethods.OpenWebsiteLinks(filePath, PageTitle, HostScreen);
            }
        }

        #endregion Command / Button Clicked(s)
    }
}
