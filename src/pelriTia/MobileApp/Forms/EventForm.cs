/*
 * Lists the school's events between FromDate and ToDate, which both start as today. The
 * constructor starts the first load. The filter command pushes an EventFilterPage popup that
 * receives this instance. The search command closes the top popup and reloads with whatever dates
 * are then set. Tapping an event, its attachment icon or its link icon opens the same detail page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The school's events and holidays: today's at first, then those of the dates the filter
    /// popup asks for; a tapped event opens its detail page.
    /// </summary>
    public class EventForm : ViewModelBase
    {
        #region Variable(s)

        private ObservableCollection<BindableCalendarView> _eventList = new ObservableCollection<BindableCalendarView>();
        private BindableCalendarView _selectedEvent;
        private bool _noDataExist;
        /// <summary>
        /// DateTime.Today has no time part, so the first load covers a single day.
        /// </summary>
        private DateTime _fromDate = DateTime.Today;
        private DateTime _toDate = DateTime.Today;

        #endregion Variable(s)

        #region Command(s)

        public ICommand ListTappedCommand { get; set; }

        public ICommand AttachmentClickCommand { get; set; }

        public ICommand LinksClickCommand { get; set; }

        public ICommand FilterClickCommand { get; set; }

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public ObservableCollection<BindableCalendarView> EventList
        {
            get { return _eventList; }
            set { this.RaiseAndSetIfChanged(ref _eventList, value); }
        }

        public BindableCalendarView SelectedEvent
        {
            get { return _selectedEvent; }
            set { this.RaiseAndSetIfChanged(ref _selectedEvent, value); }
        }

        public bool NoDataExist
        {
            get { return _noDataExist; }
            set { this.RaiseAndSetIfChanged(ref _noDataExist, value); }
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

        public EventForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // The details, the attachments and the links of an event are all shown on its page.
            ListTappedCommand = new Command<BindableCalendarView>(OpenEventDetail);
            AttachmentClickCommand = new Command<BindableCalendarView>(OpenEventDetail);
            LinksClickCommand = new Command<BindableCalendarView>(OpenEventDetail);
            // The popup gets this instance so its choices can reach FromDate and ToDate; true
            // animates the push.
            FilterClickCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new EventFilterPage(this), true));
            SearchClickCommand = new Command(SearchClicked);
            // A constructor cannot await, so the first load runs on its own and its task is not
            // kept.
            GetEventList();
        }

        #endregion Constructor(s)

        #region Public Method(s)

        /// <summary>Shows or hides the details of the tapped event in the list.</summary>
        public void ExpandCollapseClicked(BindableCalendarView eventItem)
        {
            eventItem.DetailsVisibility = !eventItem.DetailsVisibility;
            // The arrow follows the new state: shown details give up_arrow.png.
            eventItem.ArrowImageSource = eventItem.DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
        }

        #endregion Public Method(s)

        #region Command/Button Clicked(s)

        private void OpenEventDetail(BindableCalendarView eventItem)
        {
            if (eventItem != null)
            {
                // SelectedEvent is set in the initializer, so its setter sizes the lists before
                // the page is shown.
                var screen = new EventDetailForm(HostScreen) { PageTitle = PageTitle, BackVisible = true, SelectedEvent = eventItem };
                HostScreen.Router.Navigate.Execute(screen).Subscribe();
            }
        }

        private async void SearchClicked()
        {
            // Closes the popup that the filter command pushed before loading, so the new list
            // appears once the popup is gone.
            await PopupNavigation.Instance.PopAsync(true);
            // The dates are read at this moment, so values set in the popup take effect.
            await GetEventList();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        /// <summary>Loads the events and holidays from FromDate to ToDate.</summary>
        private async Task GetEventList()
        {
            try
            {
                // Dates go into the address as a four-digit year, two-digit month and two-digit
                // day, joined by hyphens.
                var events = await ApiHelper.GetObject<List<CalendarView>>(string.Format(TextResource.EventListApiUrl,
                    FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd")), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null answer becomes an empty collection, which sets NoDataExist.
                EventList = Mapper.Map<ObservableCollection<BindableCalendarView>>(events ?? new List<CalendarView>());
                NoDataExist = EventList.Count == 0;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
