/*
 * Collects a new covid test (who was tested, the result, the date, the location and one picked
 * image) and posts it to the portal. SelectedPersonTested and SelectedChild feed PersonTested,
 * which both validation and the request use, while SetResult and SelectFile fill in the result and
 * the file. Save first marks each missing field and stops. Otherwise it sends the values in the
 * request URL, shows the portal's message, and on success navigates back and reloads the
 * TestDetailsForm it was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using Plugin.Media;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.CovidTest
{
    /// <summary>
    /// A new covid test: the person tested, the result, the date, the location and the result's
    /// file; what is missing is shown before anything is sent, the portal's message after.
    /// </summary>
    public class AddTestDetailsForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The item id that marks the child choice. IsChildListVisible compares against it, so the
        /// Child entry in PersonTypeList must keep this id.
        /// </summary>
        private const string ChildItemId = "Child";
        /// <summary>
        /// The list page that opened this form; it is reloaded after a successful save.
        /// </summary>
        private readonly TestDetailsForm _testDetailsForm;
        private PickListItem _selectedPersonTested;
        /// <summary>
        /// Starts as the child selected elsewhere in the app, so choosing Child needs no further
        /// pick when that child is the one tested.
        /// </summary>
        private BindableStudentPickListItem _selectedChild = AppSettings.Current.SelectedStudent;
        /// <summary>
        /// Null until a result button is pressed. Both radio images show null as unticked, and Save
        /// treats it as missing.
        /// </summary>
        private bool? _isPositive;
        private DateTime _testDate = DateTime.Today;
        private string _testLocation;
        private IList<BindableAttachmentFileView> _attachmentFiles = new List<BindableAttachmentFileView>();
        private bool _isPersonTestedErrorMessageVisible;
        private bool _isLocationErrorMessageVisible;
        private bool _isTestResultErrorMessageVisible;

        #endregion Variable(s)

        #region Command(s)

        public ICommand PositiveCheckedChangedCommand { get; set; }
        public ICommand NegativeCheckedChangedCommand { get; set; }
        public ICommand SelectFileCommand { get; set; }
        public ICommand SaveClickedCommand { get; set; }
        public ICommand BackClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<PickListItem> PersonTypeList { get; set; } = new List<PickListItem>
        {
            new PickListItem { ItemId = ChildItemId, ItemName = "Child" },
            new PickListItem { ItemId = "Parent", ItemName = "Parent" }
        };

        public PickListItem SelectedPersonTested
        {
            get { return _selectedPersonTested; }
            set
            {
                // PersonTested and the child list's visibility are computed from this choice, so
                // both are raised with it.
                this.RaiseAndSetIfChanged(ref _selectedPersonTested, value);
                this.RaisePropertyChanged(nameof(IsChildListVisible));
                this.RaisePropertyChanged(nameof(PersonTested));
            }
        }

        public bool IsPersonTypeListVisible => true;

        /// <summary>
        /// True only for the Child item; a null choice or Parent gives false.
        /// </summary>
        public bool IsChildListVisible => SelectedPersonTested?.ItemId == ChildItemId;

        public BindableStudentPickListItem SelectedChild
        {
            get { return _selectedChild; }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedChild, value);
                this.RaisePropertyChanged(nameof(PersonTested));
            }
        }

        /// <summary>The name of the person tested: the chosen child, or the parent who logs in.</summary>
        public string PersonTested => SelectedPersonTested == null ? null
            : IsChildListVisible ? SelectedChild?.ItemName : AppSettings.Current.UserLoginName;

        /// <summary>
        /// Each image follows the nullable result: true ticks positive, false ticks negative, and
        /// null leaves both unticked.
        /// </summary>
        public string PositiveRadioButtonImage => _isPositive == true ? "radio_checked.png" : "radio_unchecked.png";
        public string NegativeRadioButtonImage => _isPositive == false ? "radio_checked.png" : "radio_unchecked.png";

        public DateTime TestDate
        {
            get { return _testDate; }
            set { this.RaiseAndSetIfChanged(ref _testDate, value); }
        }

        public DateTime CurrentDate => DateTime.Today;

        public string TestLocation
        {
            get { return _testLocation; }
            set { this.RaiseAndSetIfChanged(ref _testLocation, value); }
        }

        public IList<BindableAttachmentFileView> AttachmentFiles
        {
            get { return _attachmentFiles; }
            set
            {
                // The list height depends on the file count, so it is raised too.
                this.RaiseAndSetIfChanged(ref _attachmentFiles, value);
                this.RaisePropertyChanged(nameof(AttachmentListViewHeight));
            }
        }

        /// <summary>
        /// 40 per file. After a pick SelectFile leaves exactly one file, giving 40; before any pick
        /// the height is 0.
        /// </summary>
        public double AttachmentListViewHeight => AttachmentFiles.Count * 40;

        public string MandatoryFieldErrorMessage => TextResource.MandatoryFieldErrorMessage;

        public bool IsPersonTestedErrorMessageVisible
        {
            get { return _isPersonTestedErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isPersonTestedErrorMessageVisible, value); }
        }

        public bool IsLocationErrorMessageVisible
        {
            get { return _isLocationErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isLocationErrorMessageVisible, value); }
        }

        public bool IsTestResultErrorMessageVisible
        {
            get { return _isTestResultErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isTestResultErrorMessageVisible, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public AddTestDetailsForm(TestDetailsForm testDetailsForm, IScreen hostscreen = null) : base(hostscreen)
        {
            _testDetailsForm = testDetailsForm;
            PositiveCheckedChangedCommand = new Command(() => SetResult(true));
            NegativeCheckedChangedCommand = new Command(() => SetResult(false));
            SelectFileCommand = new Command(SelectFile);
            SaveClickedCommand = new Command(Save);
            BackClickCommand = new Command(() => HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe());
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        private void SetResult(bool isPositive)
        {
            _isPositive = isPositive;
            this.RaisePropertyChanged(nameof(PositiveRadioButtonImage));
            this.RaisePropertyChanged(nameof(NegativeRadioButtonImage));
        }

        /// <summary>The file the user picks is the test's result file.</summary>
        private async void SelectFile()
        {
            // Cancelling the picker gives null and keeps any earlier file. A new pick replaces the
            // list rather than adding to it.
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
                AttachmentFiles = new List<BindableAttachmentFileView> { new BindableAttachmentFileView { FileName = Path.GetFileName(file.Path), FileDevicePath = file.Path } };
        }

        private async void Save()
        {
            // All three flags are set before returning, so every missing field shows at once. The
            // result flag also covers a missing file, so a chosen result without a picture still
            // fails.
            IsPersonTestedErrorMessageVisible = string.IsNullOrEmpty(PersonTested);
            IsLocationErrorMessageVisible = string.IsNullOrWhiteSpace(TestLocation);
            IsTestResultErrorMessageVisible = _isPositive == null || !AttachmentFiles.Any();
            if (IsPersonTestedErrorMessageVisible || IsLocationErrorMessageVisible || IsTestResultErrorMessageVisible)
                return;
            try
            {
                // Every value travels in the URL. The child id goes only when Child is chosen and
                // is empty for a parent, free text is escaped, and the result is sent as Positive
                // or Negative. The date is written year-month-day with zero padding, so month 3 is
                // written 03.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveCovidTestApiUrl,
                    Uri.EscapeDataString(IsChildListVisible ? SelectedChild?.ItemId ?? string.Empty : string.Empty),
                    Uri.EscapeDataString(PersonTested),
                    _isPositive == true ? "Positive" : "Negative",
                    TestDate.ToString("yyyy-MM-dd"),
                    Uri.EscapeDataString(TestLocation),
                    Uri.EscapeDataString(AttachmentFiles[0].FileName)), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the save succeeded.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                {
                    // Navigation back is started first; the list form then fetches from the portal
                    // again so the new test appears.
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
                    await _testDetailsForm.GetTestDetailsList();
                }
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)
    }
}
