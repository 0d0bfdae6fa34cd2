/*
 * Holds agendas set from outside, both as a flat list and grouped under string keys, and opens a
 * detail form when one is tapped. The grouped list starts null, and NoDataExist treats null and
 * empty alike, so the no-data message shows until a non-empty grouping is set. The constructor
 * also subscribes to a messaging-center message, so a right swipe on the list runs
 * SideMenuClicked.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.NotificationCenter
{
    /// <summary>
    /// View model for the notification center: the agendas that AgendasDueForm hands over, grouped
    /// by type; a tap opens the agenda's details.
    /// </summary>
    public class NotificationCenterForm : ViewModelBase
    {
        #region Variable(s)

        private string _agendaDate;
        private ObservableCollection<BindableAgendaView> _agendaList;
        private ObservableCollection<Grouping<string, BindableAgendaView>> _groupedAgendaList;
        private BindableAgendaView _weeklySelectedAgenda;
        private bool _appointmentText;

        #endregion Variable(s)

        #region Public Properties

        public ICommand ListTappedCommand { get; set; }

        public string AgendaDate
        {
            get { return _agendaDate; }
            set { this.RaiseAndSetIfChanged(ref _agendaDate, value); }
        }

        public ObservableCollection<BindableAgendaView> AgendaList
        {
            get { return _agendaList; }
            set { this.RaiseAndSetIfChanged(ref _agendaList, value); }
        }

        public ObservableCollection<Grouping<string, BindableAgendaView>> GroupedAgendaList
        {
            get { return _groupedAgendaList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _groupedAgendaList, value);
                // NoDataExist is computed from this list, so it is announced with each
                // replacement.
                this.RaisePropertyChanged(nameof(NoDataExist));
            }
        }

        /// <summary>Shows the upcoming-appointments heading; the agendas handed over hold none.</summary>
        public bool AppointmentText
        {
            get { return _appointmentText; }
            set { this.RaiseAndSetIfChanged(ref _appointmentText, value); }
        }

        /// <summary>
        /// Null counts as no data, which covers the state before any list is set.
        /// </summary>
        public bool NoDataExist => GroupedAgendaList == null || !GroupedAgendaList.Any();

        public BindableAgendaView WeeklySelectedAgenda
        {
            get { return _weeklySelectedAgenda; }
            set { this.RaiseAndSetIfChanged(ref _weeklySelectedAgenda, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public NotificationCenterForm() : base()
        {
            ListTappedCommand = new Command<BindableAgendaView>(OnAgendaClicked);
            // The handler ignores the message's string argument and only runs SideMenuClicked.
            MessagingCenter.Subscribe<string>("", "ListViewRightSwipeNotificationCenter", async (argumentNotificationCenter) => { await SideMenuClicked(); });
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        private void OnAgendaClicked(BindableAgendaView agenda)
        {
            if (agenda == null)
                return;
            // The detail form gets the agenda, its attachments and its type title as the page
            // title, with the menu hidden and a back button shown.
            var screen = new NotificationCenterDetailsForm
            {
                SelectedAgenda = agenda,
                AttachmentList = agenda.AttachmentList,
                PageTitle = agenda.TypeTitle,
                MenuVisible = false,
                BackVisible = true
            };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
            // Clearing the selection after navigating leaves no row selected on return.
            WeeklySelectedAgenda = null;
        }

        #endregion Command/Button Clicked(s)
    }
}
