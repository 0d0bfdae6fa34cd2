/*
 * Loads the selected child's covid tests once into _allTests and shows only those whose test day
 * falls within FromDate to ToDate. GetTestDetailsList fetches the tests and ShowTests filters
 * them. The filter page is opened modally with this form as its binding context; it edits the
 * dates and calls SearchClicked, which filters again without a new request. Deleting a test, or
 * saving one from AddTestDetailsForm, calls GetTestDetailsList to fetch the list anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.UserModules.CovidTest;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.CovidTest
{
    /// <summary>
    /// The selected child's covid tests from the portal; a tapped test shows its document and
    /// delete, the plus button adds a test, and the filter page narrows the list to its dates.
    /// </summary>
    public class TestDetailsForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Full list from the last fetch; date filtering only reads it.
        /// </summary>
        private IList<BindableTestDetailsView> _allTests = new List<BindableTestDetailsView>();
        private IList<BindableTestDetailsView> _testDetailsList = new List<BindableTestDetailsView>();
        private BindableTestDetailsView _selectedDetails;
        private bool _isNoRecordMsg;
        /// <summary>
        /// The default range is the past year up to today, with both ends inclusive.
        /// </summary>
        private DateTime _fromDate = DateTime.Today.AddYears(-1);
        private DateTime _toDate = DateTime.Today;
        private bool _dateErrorMessageVisibility;

        #endregion Variable(s)

        #region Command(s)

        public ICommand ListViewTabbedCommand { get; set; }
        public ICommand AddCovidTestDetailsCommand { get; set; }
        public ICommand DocumentClickCommand { get; set; }
        public ICommand DeleteClickCommand { get; set; }
        public ICommand FilterClickCommand { get; set; }
        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<BindableTestDetailsView> TestDetailsList
        {
            get { return _testDetailsList; }
            set { this.RaiseAndSetIfChanged(ref _testDetailsList, value); }
        }

        public BindableTestDetailsView SelectedDetails
        {
            get { return _selectedDetails; }
            set { this.RaiseAndSetIfChanged(ref _selectedDetails, value); }
        }

        public bool IsNoRecordMsg
        {
            get { return _isNoRecordMsg; }
            set { this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value); }
        }

        public string NoDataFound => TextResource.NoCovidTestFoundText;

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { this.RaiseAndSetIfChanged(ref _fromDate, value); }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { this.RaiseAndSetIfChanged(ref _toDate, value); }
        }

        public bool DateErrorMessageVisibility
        {
            get { return _dateErrorMessageVisibility; }
            set { this.RaiseAndSetIfChanged(ref _dateErrorMessageVisibility, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public TestDetailsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            ListViewTabbedCommand = new Command<BindableTestDetailsView>(ExpandCollapse);
            // Passing this form lets AddTestDetailsForm reload the list after saving, and the
            // title carries over to the new page.
            AddCovidTestDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddTestDetailsForm(this, HostScreen) { PageTitle = PageTitle, BackVisible = true }).Subscribe());
            // Opens the test's file through the attachment helper, using the file name and path
            // the portal returned.
            DocumentClickCommand = new Command<BindableTestDetailsView>(async test => await HelperMethods.OpenAttachment(new BindableAttachmentFileView { FileName = test.FileName, FilePath = test.FilePath }, PageTitle));
            DeleteClickCommand = new Command<BindableTestDetailsView>(DeleteTest);
            // The filter page gets this form as its binding context, so its bindings act on this
            // same FromDate, ToDate and SearchClickCommand.
            FilterClickCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushModalAsync(new TestDetailsFilterPage { BindingContext = this }));
            SearchClickCommand = new Command(SearchClicked);
            // The load is started but not awaited; its errors are shown by GetTestDetailsList.
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the covid tests of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            await GetTestDetailsList();
        }

        /// <summary>Loads the tests from the portal and shows those from FromDate to ToDate.</summary>
        public async Task GetTestDetailsList()
        {
            try
            {
                // A null reply becomes an empty list, which ShowTests turns into the no-record
                // message.
                _allTests = await ApiHelper.GetObject<List<BindableTestDetailsView>>(string.Format(TextResource.CovidTestListApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                    ?? new List<BindableTestDetailsView>();
                ShowTests();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        private void ExpandCollapse(BindableTestDetailsView test)
        {
            test.DetailsVisibility = !test.DetailsVisibility;
            // Sends the message ExpandCollapse with an empty string as sender, for any subscriber
            // to that message.
            MessagingCenter.Send(string.Empty, "ExpandCollapse");
        }

        private async void DeleteTest(BindableTestDetailsView test)
        {
            try
            {
                // The portal's message is shown either way, and the list is fetched again only on
                // success.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.DeleteCovidTestApiUrl, test.TestId), AppSettings.Current.ApiUrl);
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                    await GetTestDetailsList();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private async void SearchClicked()
        {
            // A range that ends before it starts keeps the filter page open with the error shown.
            // Equal from and to dates are allowed and show that single day.
            DateErrorMessageVisibility = FromDate > ToDate;
            if (DateErrorMessageVisibility)
                return;
            // The modal is closed before filtering, and the filter works on the stored tests
            // rather than a new request.
            await Application.Current.MainPage.Navigation.PopModalAsync();
            ShowTests();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private void ShowTests()
        {
            // Only the date parts are compared, so a test at 18:00 on ToDate's day still counts;
            // the range includes both ends.
            TestDetailsList = _allTests.Where(t => t.TestDate.Date >= FromDate.Date && t.TestDate.Date <= ToDate.Date).ToList();
            IsNoRecordMsg = !TestDetailsList.Any();
        }

        #endregion Private Method(s)
    }
}
