/*
 * Loads and shows a child's attendance. GetStudentData starts the term request and then the
 * attendance load; GetAttendanceType starts the type request. The attendance load first waits on
 * both pending tasks, so the term id and the type colours are known before the portal is asked.
 * The reply is filled in so its data and detail list are never null. ShowChart then builds the
 * donut chart and percentages, and ShowDetails filters the absence list by the chosen type.
 * Choosing a type in the action sheet filters again without a new request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microcharts;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's attendance for a term and date range: the share of days present as a
    /// chart and totals, and the days not present, narrowed to one attendance type.
    /// </summary>
    public class AttendanceForm : ViewModelBase
    {
        #region Variable(s)

        private AttendanceResponseViewModel _attendancePageData;
        private List<AttendanceDetailView> _attendanceDetailsList = new List<AttendanceDetailView>();
        private List<BindableAttendanceTypeView> _typeList = new List<BindableAttendanceTypeView>();
        private BindableAttendanceTypeView _selectedType;
        private Chart _chartData;
        private List<ChartDataPercentage> _chartDataPercentageList = new List<ChartDataPercentage>();
        private double _attendancePercentage;
        private bool _isNoRecordMsg;
        private bool _isPeriodVisible;
        private bool _attendanceDetailsVisible;
        // The types and terms that the side menu asks for before the page loads the attendance.
        private Task _typesLoaded = Task.CompletedTask;
        /// <summary>
        /// Both start completed, so the attendance load never waits on a request that was not
        /// started.
        /// </summary>
        private Task _termsLoaded = Task.CompletedTask;

        #endregion Variable(s)

        #region Command(s)

        public ICommand TypeClickCommand { get; set; }

        public ICommand FilterClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public AttendanceResponseViewModel AttendancePageData
        {
            get { return _attendancePageData; }
            set { this.RaiseAndSetIfChanged(ref _attendancePageData, value); }
        }

        public List<AttendanceDetailView> AttendanceDetailsList
        {
            get { return _attendanceDetailsList; }
            set { this.RaiseAndSetIfChanged(ref _attendanceDetailsList, value); }
        }

        public BindableAttendanceTypeView SelectedType
        {
            get { return _selectedType; }
            set { this.RaiseAndSetIfChanged(ref _selectedType, value); }
        }

        public Chart ChartData
        {
            get { return _chartData; }
            set { this.RaiseAndSetIfChanged(ref _chartData, value); }
        }

        public List<ChartDataPercentage> ChartDataPercentageList
        {
            get { return _chartDataPercentageList; }
            set { this.RaiseAndSetIfChanged(ref _chartDataPercentageList, value); }
        }

        public double AttendancePercentage
        {
            get { return _attendancePercentage; }
            set { this.RaiseAndSetIfChanged(ref _attendancePercentage, value); }
        }

        public bool IsNoRecordMsg
        {
            get { return _isNoRecordMsg; }
            set { this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value); }
        }

        public bool IsPeriodVisible
        {
            get { return _isPeriodVisible; }
            set { this.RaiseAndSetIfChanged(ref _isPeriodVisible, value); }
        }

        public bool AttendanceDetailsVisible
        {
            get { return _attendanceDetailsVisible; }
            set { this.RaiseAndSetIfChanged(ref _attendanceDetailsVisible, value); }
        }

        public string NoDataFound { get; set; } = TextResource.AttendanceNoRecordText;

        public string TotalDaysLabelText { get; set; } = TextResource.AttendanceWorkingDaysText;

        public List<PickListItem> TermList { get; set; } = new List<PickListItem>();

        public PickListItem SelectedTerm { get; set; }

        /// <summary>
        /// The range defaults to the current month so far: from its first day to today.
        /// </summary>
        public DateTime FromDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        public DateTime ToDate { get; set; } = DateTime.Today;

        #endregion Public Properties

        #region Constructor(s)

        public AttendanceForm(IScreen hostscreen = null) : base(hostscreen)
        {
            TypeClickCommand = new Command(TypeClicked);
            FilterClickCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AttendancePageFilterForm(this, HostScreen)).Subscribe());
        }

        #endregion Constructor(s)

        #region Public Method(s)

        /// <summary>The attendance types to narrow the details to, after "All".</summary>
        public void GetAttendanceType()
        {
            // Stores the task instead of awaiting it, so a later attendance load can wait on it. A
            // second call replaces the stored task.
            _typesLoaded = LoadAttendanceTypes();
        }

        /// <summary>The terms of the selected child, the groups of dates that the filter offers.</summary>
        public void GetAttendanceGroup()
        {
            // Same as the types: only the most recently started term request is waited on.
            _termsLoaded = LoadTerms();
        }

        /// <summary>Loads the selected child's attendance for the term and dates chosen.</summary>
        public async void GetAttendancePage()
        {
            try
            {
                // Both loaders catch their own exceptions, so their tasks complete even when a
                // request fails, and this wait does not throw because of them.
                await Task.WhenAll(_typesLoaded, _termsLoaded);
                // Dates are sent as year-month-day with a four-digit year. A missing student or
                // term puts empty text into the address, since string.Format writes null as
                // nothing.
                AttendancePageData = await ApiHelper.GetObject<AttendanceResponseViewModel>(string.Format(TextResource.StudentAttendanceApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, SelectedTerm?.ItemId, FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd")),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new AttendanceResponseViewModel();
                // These defaults let ShowChart and ShowDetails read the data and the details
                // without null checks.
                AttendancePageData.AttendanceData = AttendancePageData.AttendanceData ?? new AttendanceDataView();
                AttendancePageData.AttendanceDetails = AttendancePageData.AttendanceDetails ?? new List<AttendanceDetailView>();
                ShowChart();
                ShowDetails();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>
        /// The term request is started first so that the attendance load waits on the new child's
        /// terms, not on a previous request.
        /// </summary>
        public override void GetStudentData()
        {
            GetAttendanceGroup();
            GetAttendancePage();
        }

        #endregion Public Method(s)

        #region Command/Button Clicked(s)

        private async void TypeClicked()
        {
            // The result is the chosen button's text, so the cancel button or dismissing the sheet
            // gives a value that normally matches no type.
            var typeName = await Application.Current.MainPage.DisplayActionSheet(PageTitle, "Cancel", null, _typeList.Select(t => t.ItemName).ToArray());
            // Matched by name: with two types of the same name, the first wins.
            var type = _typeList.FirstOrDefault(t => t.ItemName == typeName);
            if (type != null)
            {
                SelectedType = type;
                ShowDetails();
            }
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private async Task LoadAttendanceTypes()
        {
            try
            {
                // A null answer becomes an empty list, leaving only the "All" entry.
                var types = await ApiHelper.GetObject<List<BindableAttendanceTypeView>>(TextResource.AttendanceTypeListApiUrl, false, false, false,
                    ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<BindableAttendanceTypeView>();
                // The "All" entry is created without an ItemId, and ShowDetails reads a null or
                // empty ItemId as no filter.
                _typeList = types.Prepend(new BindableAttendanceTypeView { ItemName = TextResource.AttendanceAllTypesText }).ToList();
                // Index 0 always exists because "All" was just put in front.
                SelectedType = _typeList[0];
                // Refilters whatever details are present. Before any attendance has arrived this
                // gives an empty list.
                ShowDetails();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private async Task LoadTerms()
        {
            try
            {
                TermList = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.AttendanceTermListApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, false, false, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
                // The first term, or null when the child has none.
                SelectedTerm = TermList.FirstOrDefault();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The present days and each type of the days not present, as shares of the working days.</summary>
        private void ShowChart()
        {
            var data = AttendancePageData.AttendanceData;
            // The floor of 1 avoids dividing by zero. With 0 working days, 3 present days would
            // read as 300%.
            var total = Math.Max(data.TotalWorkingDaysCurrentDate, 1);
            // Rounded to one decimal: for example, 17 present of 20 working days gives 85.0, and 2
            // of 3 gives 66.7.
            AttendancePercentage = Math.Round(100.0 * data.PresentDaysCount / total, 1);
            // Present always comes first, with its own fixed colour.
            var counts = new List<(string Name, int Count, string ColorCode)> { ("Present", data.PresentDaysCount, "#2E7D32") };
            // Adds one entry per AttendanceTypeId among the details. Each is named after the first
            // detail's AttendanceType, counts that type's rows, and takes the colour of the
            // matching type in _typeList. For example, two Absent rows and one Late row give
            // Absent 2 and Late 1.
            counts.AddRange(AttendancePageData.AttendanceDetails.GroupBy(d => d.AttendanceTypeId)
                .Select(g => (g.First().AttendanceType, g.Count(), _typeList.FirstOrDefault(t => t.ItemId == g.Key)?.ColorCode)));
            // Each count becomes one chart slice, labelled with its name and its count.
            ChartData = new DonutChart { Entries = counts.Select(c => new ChartEntry(c.Count) { Label = c.Name, ValueLabel = c.Count.ToString() }).ToList() };
            // Every share divides by the same working-day total, so the shares need not add up to
            // 100. A type with no colour code is shown in gray.
            ChartDataPercentageList = counts.Select(c => new ChartDataPercentage
            {
                name = c.Name,
                CountPercentage = Math.Round(100.0 * c.Count / total, 1),
                color = string.IsNullOrEmpty(c.ColorCode) ? Color.Gray : Color.FromHex(c.ColorCode)
            }).ToList();
        }

        /// <summary>The days not present of the selected type (all of them for "All").</summary>
        private void ShowDetails()
        {
            // Empty when no attendance has loaded yet, so this can run before the first answer.
            var details = AttendancePageData?.AttendanceDetails ?? new List<AttendanceDetailView>();
            // "All" keeps every row; any other type keeps only rows with the same
            // AttendanceTypeId.
            AttendanceDetailsList = details.Where(d => string.IsNullOrEmpty(SelectedType?.ItemId) || d.AttendanceTypeId == SelectedType.ItemId).ToList();
            // The period column appears only if some shown row has a period name.
            IsPeriodVisible = AttendanceDetailsList.Any(d => !string.IsNullOrEmpty(d.PeriodName));
            // The no-record message shows exactly when the filtered list is empty, including when
            // a type has no rows.
            IsNoRecordMsg = AttendanceDetailsList.Count == 0;
        }

        #endregion Private Method(s)
    }
}
