/*
 * Loads the messages from school for the selected child: circulars, alerts and alert history, as
 * three portal requests for an optional date range. LoadMessages runs at construction, from
 * GetStudentData, and when the filter page hands back dates. Each list's setter also raises its
 * availability flag. Tapping an item opens a detail page and clears the selection. The filter
 * button opens MessageFromSchoolFilterForm with this form as its owner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using pelriTia.MobileApp.Forms.UserModules.MessageFromSchool;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Messages from school for the selected child: circulars, alerts and the alert history, each
    /// from the portal for the chosen dates; a tap opens the item's details.
    /// </summary>
    public class MessageFromSchoolForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The lists start empty rather than null, so the Any() flags below can be read before the
        /// first load finishes.
        /// </summary>
        private ObservableCollection<CircularView> _circularList = new ObservableCollection<CircularView>();
        private ObservableCollection<CustomAlertView> _bindableCustomAlertList = new ObservableCollection<CustomAlertView>();
        private ObservableCollection<CustomAlertView> _filteredHistoryAlertsList = new ObservableCollection<CustomAlertView>();
        private CircularView _selectedCircular;
        private CustomAlertView _selectedAlert;
        private CustomAlertView _selectedHistoryAlert;

        #endregion Variable(s)

        #region Public Properties

        public ICommand CircularListTappedCommand { get; set; }
        public ICommand AlertsListTappedCommand { get; set; }
        public ICommand HistoryListTappedCommand { get; set; }
        public ICommand FilterClickCommand { get; set; }

        /// <summary>The dates the filter chose; without them the portal sends every message.</summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }

        public string NoDataFound => TextResource.NoDataFoundMessage;

        public ObservableCollection<CircularView> CircularList
        {
            get { return _circularList; }
            set
            {
                // The flag is derived from the list, so it is raised by hand. Only assigning a new
                // collection refreshes it; adding items to the current collection would not.
                this.RaiseAndSetIfChanged(ref _circularList, value);
                this.RaisePropertyChanged(nameof(IsCircularDataAvailable));
            }
        }

        public ObservableCollection<CustomAlertView> BindableCustomAlertList
        {
            get { return _bindableCustomAlertList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _bindableCustomAlertList, value);
                this.RaisePropertyChanged(nameof(IsAlertsAvailable));
            }
        }

        public ObservableCollection<CustomAlertView> FilteredHistoryAlertsList
        {
            get { return _filteredHistoryAlertsList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _filteredHistoryAlertsList, value);
                this.RaisePropertyChanged(nameof(IsHistoryAlertsAvailable));
            }
        }

        /// <summary>
        /// Each flag is true when its list has at least one item. An empty or null portal response
        /// makes it false.
        /// </summary>
        public bool IsCircularDataAvailable => CircularList.Any();
        public bool IsAlertsAvailable => BindableCustomAlertList.Any();
        public bool IsHistoryAlertsAvailable => FilteredHistoryAlertsList.Any();

        public CircularView SelectedCircular
        {
            get { return _selectedCircular; }
            set { this.RaiseAndSetIfChanged(ref _selectedCircular, value); }
        }

        public CustomAlertView SelectedAlert
        {
            get { return _selectedAlert; }
            set { this.RaiseAndSetIfChanged(ref _selectedAlert, value); }
        }

        public CustomAlertView SelectedHistoryAlert
        {
            get { return _selectedHistoryAlert; }
            set { this.RaiseAndSetIfChanged(ref _selectedHistoryAlert, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public MessageFromSchoolForm(IScreen hostscreen = null) : base(hostscreen)
        {
            CircularListTappedCommand = new Command<CircularView>(OnCircularClicked);
            AlertsListTappedCommand = new Command<CustomAlertView>(OnAlertClicked);
            // Alerts and history entries share one handler, because both are CustomAlertView and
            // open the same detail page.
            HistoryListTappedCommand = new Command<CustomAlertView>(OnAlertClicked);
            FilterClickCommand = new Command(OnFilterClicked);
            // The first load starts here without being awaited, so the lists fill in after the
            // constructor returns.
            LoadMessages();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>
        /// Reloads the three lists using whatever FromDate and ToDate are currently set.
        /// </summary>
        public override void GetStudentData()
        {
            LoadMessages();
        }

        /// <summary>
        /// Loads the three lists for the selected child and the chosen dates.
        /// </summary>
        public async void LoadMessages()
        {
            try
            {
                // A missing child or an unset date is null, and string.Format writes null as an
                // empty string in the URL. Dates are sent as yyyy-MM-dd.
                string studentId = AppSettings.Current.SelectedStudent?.ItemId;
                string fromDate = FromDate?.ToString("yyyy-MM-dd");
                string toDate = ToDate?.ToString("yyyy-MM-dd");
                // The requests run one after another, and a null response becomes an empty list.
                // If one request throws, the lists after it are not assigned and keep their
                // previous contents.
                CircularList = new ObservableCollection<CircularView>(await ApiHelper.GetObject<List<CircularView>>(string.Format(TextResource.CircularListApiUrl, studentId, fromDate, toDate), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<CircularView>());
                BindableCustomAlertList = new ObservableCollection<CustomAlertView>(await ApiHelper.GetObject<List<CustomAlertView>>(string.Format(TextResource.CustomAlertListApiUrl, studentId, fromDate, toDate), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<CustomAlertView>());
                FilteredHistoryAlertsList = new ObservableCollection<CustomAlertView>(await ApiHelper.GetObject<List<CustomAlertView>>(string.Format(TextResource.AlertHistoryListApiUrl, studentId, fromDate, toDate), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<CustomAlertView>());
            }
            catch (Exception ex)
            {
                // The error is shown here, because an exception leaving an async void method
                // cannot be caught by the caller.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        private void OnCircularClicked(CircularView circular)
        {
            // A null item is ignored, so no detail page opens for it.
            if (circular == null)
                return;
            // The detail page takes this page's title and shows a back button.
            var screen = new CircularDetailForm(circular) { PageTitle = PageTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
            SelectedCircular = null;
        }

        private void OnAlertClicked(CustomAlertView alert)
        {
            if (alert == null)
                return;
            var screen = new HistoryDetailForm { HistoryDetailsObject = alert, PageTitle = PageTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
            SelectedAlert = null;
            // Both selections are cleared, because this handler serves both lists and does not
            // know which one was tapped.
            SelectedHistoryAlert = null;
        }

        private void OnFilterClicked()
        {
            // The filter opens with the current range, or with the last month up to today when
            // none is set. The new dates take effect here only when Search is pressed there.
            var screen = new MessageFromSchoolFilterForm(this)
            {
                FromDate = FromDate ?? DateTime.Today.AddMonths(-1),
                ToDate = ToDate ?? DateTime.Today,
                PageTitle = PageTitle,
                BackVisible = true
            };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        #endregion Command/Button Clicked(s)
    }
}
