/*
 * Shows the selected child's conduct summaries and records for a date range and an optional
 * conduct type. GetConductList builds the request from AppSettings.Current.SelectedStudent,
 * FromDate, ToDate and SelectedConductType. It then replaces the shown data and derives the column
 * count and the empty-list flag from it. The first load runs from the constructor over the last
 * month with no type. The filter popup is given this form, and its search needs a type before the
 * popup closes and the list reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's conduct from the portal: the points of each kind and the records of
    /// the last month at first, then of the dates and type the filter popup asks for; a tapped
    /// record opens its detail page.
    /// </summary>
    public class ConductForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Starts as an empty object, so bindings have something to read before the first response.
        /// </summary>
        private StudentConductDataView _finalStudentConductData = new StudentConductDataView();
        private ConductSummaryView _selectedStudentSummary;
        private StudentConductView _selectedConduct;
        /// <summary>
        /// One column until the first response sets the count from the summaries.
        /// </summary>
        private int _collectionViewSpanCount = 1;
        private bool _isNoRecordMsg;
        /// <summary>
        /// Empty until the filter is first opened; FilterClicked fetches the types only while this
        /// list is still empty.
        /// </summary>
        private IList<PickListItem> _conductTypeList = new List<PickListItem>();
        private PickListItem _selectedConductType;
        private bool _isConductTypeErrVisible;
        /// <summary>
        /// The range runs from one month before today to today. AddMonths clamps the day, so the
        /// 31st goes back to the last day of a shorter previous month.
        /// </summary>
        private DateTime _fromDate = DateTime.Today.AddMonths(-1);
        private DateTime _toDate = DateTime.Today;

        #endregion Variable(s)

        #region Command(s)

        public ICommand ListTappedCommand { get; set; }

        public ICommand FilterClickCommand { get; set; }

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public StudentConductDataView FinalStudentConductData
        {
            get { return _finalStudentConductData; }
            set { this.RaiseAndSetIfChanged(ref _finalStudentConductData, value); }
        }

        public ConductSummaryView SelectedStudentSummary
        {
            get { return _selectedStudentSummary; }
            set { this.RaiseAndSetIfChanged(ref _selectedStudentSummary, value); }
        }

        public StudentConductView SelectedConduct
        {
            get { return _selectedConduct; }
            set { this.RaiseAndSetIfChanged(ref _selectedConduct, value); }
        }

        /// <summary>One column for each kind of conduct; at least one, as a grid has.</summary>
        public int CollectionViewSpanCount
        {
            get { return _collectionViewSpanCount; }
            set { this.RaiseAndSetIfChanged(ref _collectionViewSpanCount, value); }
        }

        public bool IsNoRecordMsg
        {
            get { return _isNoRecordMsg; }
            set { this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value); }
        }

        public string NoDataFound => TextResource.NoConductFoundText;

        public IList<PickListItem> ConductTypeList
        {
            get { return _conductTypeList; }
            set { this.RaiseAndSetIfChanged(ref _conductTypeList, value); }
        }

        public PickListItem SelectedConductType
        {
            get { return _selectedConductType; }
            set { this.RaiseAndSetIfChanged(ref _selectedConductType, value); }
        }

        public bool IsConductTypeErrVisible
        {
            get { return _isConductTypeErrVisible; }
            set { this.RaiseAndSetIfChanged(ref _isConductTypeErrVisible, value); }
        }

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

        #endregion Public Properties

        #region Constructor(s)

        public ConductForm(IScreen hostscreen = null) : base(hostscreen)
        {
            ListTappedCommand = new Command<StudentConductView>(OpenConductDetail);
            FilterClickCommand = new Command(FilterClicked);
            SearchClickCommand = new Command(SearchClicked);
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the conduct of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            // Reloads with the FromDate, ToDate and type that are currently set, not with the
            // default month.
            await GetConductList();
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        private void OpenConductDetail(StudentConductView conduct)
        {
            if (conduct != null)
            {
                // The detail form gets this page's title, a back button and the tapped record in
                // its initializer.
                var screen = new ConductDetailForm(HostScreen) { PageTitle = PageTitle, BackVisible = true, SelectedConduct = conduct };
                HostScreen.Router.Navigate.Execute(screen).Subscribe();
                // Clearing the selection lets the same record be tapped again.
                SelectedConduct = null;
            }
        }

        /// <summary>Opens the filter popup, with the conduct types from the portal.</summary>
        private async void FilterClicked()
        {
            try
            {
                // The types are fetched only once, and later openings reuse them. A null response
                // leaves the list empty, so the next opening fetches again.
                if (ConductTypeList.Count == 0)
                {
                    ConductTypeList = await ApiHelper.GetObject<List<PickListItem>>(TextResource.ConductTypeListApiUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                        ?? new List<PickListItem>();
                }
                // Hides the error from an earlier search each time the popup opens.
                IsConductTypeErrVisible = false;
                // The popup is given this form itself.
                await PopupNavigation.Instance.PushAsync(new ConductFilterPage(this), true);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private async void SearchClicked()
        {
            // The filter requires a type, although the first load runs without one. With no type
            // the error shows and the popup stays open.
            IsConductTypeErrVisible = SelectedConductType == null;
            if (IsConductTypeErrVisible)
                return;
            // The popup closes first, and then the list reloads with the chosen filter.
            await PopupNavigation.Instance.PopAsync(true);
            await GetConductList();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        /// <summary>Loads the conduct from FromDate to ToDate, of SelectedConductType if one is chosen.</summary>
        private async Task GetConductList()
        {
            try
            {
                // Dates are sent as yyyy-MM-dd. string.Format writes null as an empty string, so
                // with no type or no selected student that part of the URL is empty.
                var conduct = await ApiHelper.GetObject<StudentConductDataView>(string.Format(TextResource.ConductListApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd"),
                    SelectedConductType?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response replaces the old results with an empty object instead of keeping
                // them.
                FinalStudentConductData = conduct ?? new StudentConductDataView();
                // For example, 3 summaries give a span of 3, and 0 summaries give 1.
                CollectionViewSpanCount = Math.Max(1, FinalStudentConductData.ConductSummaries.Count);
                // The empty-list text depends only on the records, not on the summaries.
                IsNoRecordMsg = !FinalStudentConductData.StudentConducts.Any();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
