/*
 * Holds a Sunday-to-Saturday period, an optional agenda type filter and the day groups the page
 * lists. The constructor sets the current week and wires the commands. Then, on the main thread,
 * it loads the filter types and after them the agendas. The filter search, the month popup and
 * pull-to-refresh all end in GetAgendaList, which rereads the whole period and rebuilds
 * CalenderDayModels. Commands on an agenda open its detail form or its first link. Other commands
 * push the notification list, the new-post form or the weekly plan onto the host router.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The calendar: the agendas of the selected child (or of the teacher) from FromDate to
    /// ToDate, one group a day; the filter (AgendaFilterPage) and the month popup
    /// (CustomCalendar) narrow or move the period.
    /// </summary>
    public class CalendarForm : ViewModelBase
    {
        #region Public property

        /// <summary>
        /// Set by SetWeek to the chosen day; the period is the week that contains it.
        /// </summary>
        DateTime _selectedDate = DateTime.Today;
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set => this.RaiseAndSetIfChanged(ref _selectedDate, value);
        }

        /// <summary>
        /// First day of the period, inclusive; sent to the server as yyyy-MM-dd.
        /// </summary>
        DateTime _fromDate;
        public DateTime FromDate
        {
            get => _fromDate;
            set => this.RaiseAndSetIfChanged(ref _fromDate, value);
        }

        DateTime _toDate;
        public DateTime ToDate
        {
            get => _toDate;
            set => this.RaiseAndSetIfChanged(ref _toDate, value);
        }

        /// <summary>
        /// Null sends no type filter, because string.Format writes null as an empty value in the
        /// URL. It is set only by SearchClicked.
        /// </summary>
        public int? AgendaTypeId { get; set; }
        public bool ShowReminderData { get; set; }

        ObservableCollection<PickListItem> _agendaTypeList = new ObservableCollection<PickListItem>();
        public ObservableCollection<PickListItem> AgendaTypeList
        {
            get => _agendaTypeList;
            set => this.RaiseAndSetIfChanged(ref _agendaTypeList, value);
        }

        /// <summary>
        /// Read only when search is pressed; choosing a type alone does not reload.
        /// </summary>
        PickListItem _selectedAgendaType;
        public PickListItem SelectedAgendaType
        {
            get => _selectedAgendaType;
            set => this.RaiseAndSetIfChanged(ref _selectedAgendaType, value);
        }

        /// <summary>
        /// Replaced as a whole on every load rather than edited in place, so the setter's change
        /// event refreshes the list.
        /// </summary>
        ObservableCollection<BindableCalendarView> _calenderDayModels = new ObservableCollection<BindableCalendarView>();
        public ObservableCollection<BindableCalendarView> CalenderDayModels
        {
            get => _calenderDayModels;
            set => this.RaiseAndSetIfChanged(ref _calenderDayModels, value);
        }

        /// <summary>
        /// True only after a successful load that found no agendas; a failed load leaves it false.
        /// </summary>
        bool _hasNoAnyEventData;
        public bool HasNoAnyEventData
        {
            get => _hasNoAnyEventData;
            set => this.RaiseAndSetIfChanged(ref _hasNoAnyEventData, value);
        }

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => this.RaiseAndSetIfChanged(ref _isLoading, value);
        }

        /// <summary>
        /// Cleared by RefreshCommand after its reload; nothing in this class sets it to true.
        /// </summary>
        bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => this.RaiseAndSetIfChanged(ref _isRefreshing, value);
        }

        /// <summary>Who posted an agenda is shown to parents; a teacher sees their own posts.</summary>
        public bool IsCreatorVisible => AppSettings.Current.IsParent;

        public ICommand NotificationCommand { get; set; }
        public ICommand RefreshCommand { get; set; }
        public ICommand ArrowClickedCommand { get; set; }
        public ICommand AttachmentClickCommand { get; set; }
        public ICommand LinksClickCommand { get; set; }
        public ICommand SearchClickCommand { get; set; }
        public ICommand WeeklyPlanClickCommand { get; set; }
        public ICommand MonthlyDateChosenCommand { get; set; }
        public ICommand DateClickCommand { get; set; }
        public ICommand AddPostClickCommand { get; set; }
        #endregion

        #region Constructors

        public CalendarForm(IScreen hostscreen = null) : base(hostscreen)
        {
            MenuVisible = true;
            // The first period is the current week, Sunday to Saturday.
            SetWeek(DateTime.Today);
            NotificationCommand = new Command(() => HostScreen.Router.Navigate.Execute(new PushNotificationListForm()).Subscribe());
            // IsRefreshing is reset even after a failed load, because GetAgendaList catches its
            // own errors.
            RefreshCommand = new Command(async () => { await GetAgendaList(); IsRefreshing = false; });
            ArrowClickedCommand = new Command<BindableAgendaView>(OpenAgenda);
            AttachmentClickCommand = new Command<BindableAgendaView>(OpenAgenda);
            // Opens the agenda's first link. With no links, FirstOrDefault gives null and a null
            // URL is passed on.
            LinksClickCommand = new Command<BindableAgendaView>(agenda =>
                HelperMethods.OpenWebsiteLinks(agenda.WebsiteLinks.FirstOrDefault()?.Url, agenda.Assignment, HostScreen));
            SearchClickCommand = new Command(SearchClicked);
            WeeklyPlanClickCommand = new Command(WeeklyPlanClicked);
            MonthlyDateChosenCommand = new Command<DateTime>(MonthlyDateChosen);
            // The month popup is given this form.
            DateClickCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new CustomCalendar(this)));
            AddPostClickCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewPostForm()).Subscribe());
            // The opener sets the period (a notification, the side menu) after creating the form,
            // so the list is read once that has run.
            Device.BeginInvokeOnMainThread(async () => { await GetAgendaTypes(); await GetAgendaList(); });
        }
        #endregion

        #region Public methods

        public override async void GetStudentData()
        {
            // Reloads only when this form is the router's current view model, so a student change
            // made while another page is on top does not fetch here.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetAgendaList();
        }

        /// <summary>Reads the agendas of the period and groups them by day.</summary>
        public async System.Threading.Tasks.Task GetAgendaList()
        {
            try
            {
                IsLoading = true;
                // A period without an end (a notification opens from a day on) shows that week.
                if (ToDate < FromDate)
                    ToDate = FromDate.AddDays(6);
                // The URL takes the user ref id, the selected student id, both period bounds and
                // the type id, in that order. A missing student id or type id is written as empty.
                var agendas = await ApiHelper.GetObject<List<AgendaView>>(string.Format(TextResource.AgendaListApiUrl,
                    AppSettings.Current.UserRefId, AppSettings.Current.SelectedStudent?.ItemId,
                    FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd"), AgendaTypeId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // Agendas without a date fall into FromDate's group, and groups are ordered by
                // day. For example, take two agendas on a Tuesday and one undated, with FromDate a
                // Sunday. They give a Sunday group with one entry, then a Tuesday group with two.
                // Each label is the weekday name, two-digit day and month name.
                var days = Mapper.Map<List<BindableAgendaView>>(agendas ?? new List<AgendaView>())
                    .GroupBy(agenda => agenda.AgendaDate?.Date ?? FromDate)
                    .OrderBy(day => day.Key)
                    .Select(day => new BindableCalendarView
                    {
                        Date = day.Key,
                        DisplayDate = day.Key.ToString("dddd, dd MMMM"),
                        EventsInAday = new ObservableCollection<BindableAgendaView>(day)
                    });
                // The LINQ query is lazy; it runs here, once, when the collection copies it.
                CalenderDayModels = new ObservableCollection<BindableCalendarView>(days);
                HasNoAnyEventData = CalenderDayModels.Count == 0;
            }
            catch (Exception ex)
            {
                // On failure the page shows no days and no empty-state flag, only the error.
                CalenderDayModels = new ObservableCollection<BindableCalendarView>();
                HasNoAnyEventData = false;
                await HelperMethods.DisplayException(ex, PageTitle);
            }
            finally
            {
                // Runs on success and on failure, so the loading indicator is switched off either
                // way.
                IsLoading = false;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Strips the time and spans Sunday to Saturday. A Wednesday has DayOfWeek 3, so FromDate
        /// is three days earlier and ToDate is six days after FromDate.
        /// </summary>
        void SetWeek(DateTime date)
        {
            SelectedDate = date.Date;
            FromDate = SelectedDate.AddDays(-(int)SelectedDate.DayOfWeek);
            ToDate = FromDate.AddDays(6);
        }

        /// <summary>
        /// Fills the type filter; a null reply gives an empty list.
        /// </summary>
        async System.Threading.Tasks.Task GetAgendaTypes()
        {
            try
            {
                var types = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.AgendaTypeListApiUrl, AppSettings.Current.UserRefId),
                    false, false, false, ApiHelper.CacheTypeParam.CachingDisabled);
                AgendaTypeList = new ObservableCollection<PickListItem>(types ?? new List<PickListItem>());
            }
            catch (Exception)
            {
                // Without the types the filter offers none; the agendas still load.
            }
        }

        /// <summary>
        /// Shared by the arrow and attachment commands; the detail page's title is the agenda's
        /// TypeTitle.
        /// </summary>
        void OpenAgenda(BindableAgendaView agenda)
        {
            var form = new AgendaDetailForm { SelectedAgenda = agenda, PageTitle = agenda.TypeTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(form).Subscribe();
        }

        async void SearchClicked()
        {
            // No selected type clears the filter. Otherwise ItemId is parsed as an integer, and
            // int.Parse throws on text that is not one.
            AgendaTypeId = SelectedAgendaType == null ? (int?)null : int.Parse(SelectedAgendaType.ItemId);
            // The filter popup is closed before the period reloads with the new type.
            await PopupNavigation.Instance.PopAsync();
            await GetAgendaList();
        }

        async void MonthlyDateChosen(DateTime date)
        {
            // The chosen day's week replaces the period; the type filter is kept.
            SetWeek(date);
            await PopupNavigation.Instance.PopAsync();
            await GetAgendaList();
        }

        async void WeeklyPlanClicked()
        {
            try
            {
                await PopupNavigation.Instance.PopAsync();
                // Asks for the plan of the current period, without the type filter, and hands the
                // reply to the new detail form as it comes back.
                var plan = await ApiHelper.GetObject<BindableAgendaWeeklyGroupView>(string.Format(TextResource.WeeklyPlanApiUrl,
                    AppSettings.Current.UserRefId, AppSettings.Current.SelectedStudent?.ItemId,
                    FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd")),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                var form = new WeeklyPlanDetailFrom { SelectedWeeklyAgenda = plan, BackVisible = true };
                HostScreen.Router.Navigate.Execute(form).Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
