/*
 * Builds the agendas-due screen state from the dashboard API. GetAssignmentData runs at
 * construction and on student refreshes. It fetches the selected student's dashboard, picks the
 * agenda user that matches the current user, and publishes that user's distinct agenda types in
 * AgendaTypesList. Tapping a type fetches the dashboard again, maps that user's agendas into a new
 * NotificationCenterForm, groups them by type title, sets each item's details visibility and
 * navigates to that form. Both paths catch every exception, hide the processing indicator and
 * report the error to App Center.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using Microsoft.AppCenter.Crashes;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.NotificationCenter
{
    public class AgendasDueForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Passed as the caching argument to both dashboard requests in this class, together with
        /// CachingDisabled.
        /// </summary>
        private bool _isEnableCaching = true;
        private string _notificationCenterPageTitle;
        private bool _noDataExist;
        private ObservableCollection<AgendaView> _agendaTypesList = new ObservableCollection<AgendaView>();
        private ObservableCollection<Grouping<string, BindableAgendaView>> _groupedAgendaList;
        private DashboardView _assignmentData = new DashboardView();
        private DashboardView _notificationCenterData = new DashboardView();
        private AgendaView _selectedAgendaType = new AgendaView();

        #endregion Variable(s)

        #region Public Properties

        public ICommand ListTappedCommand
        {
            get;
            set;
        }

        public ObservableCollection<AgendaView> AgendaTypesList
        {
            get
            {

                // NoDataExist is recomputed on every read of this getter and is true when the list
                // is null or empty, so the flag follows the list only as often as the list is
                // read.
                NoDataExist = !(_agendaTypesList != null && _agendaTypesList.Count > 0);
                return _agendaTypesList;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _agendaTypesList, value);
            }
        }

        public string NotificationCenterPageTitle
        {
            get { return _notificationCenterPageTitle; }
            set { this.RaiseAndSetIfChanged(ref _notificationCenterPageTitle, value); }
        }

        public DashboardView AssignmentData
        {
            get { return _assignmentData; }
            set { this.RaiseAndSetIfChanged(ref _assignmentData, value); }
        }

        public DashboardView NotificationCenterData
        {
            get { return _notificationCenterData; }
            set { this.RaiseAndSetIfChanged(ref _notificationCenterData, value); }
        }

        public bool NoDataExist
        {
            get { return _noDataExist; }
            set { this.RaiseAndSetIfChanged(ref _noDataExist, value); }
        }

        public AgendaView SelectedAgendaType
        {
            get { return _selectedAgendaType; }
            set { this.RaiseAndSetIfChanged(ref _selectedAgendaType, value); }
        }

        public ObservableCollection<Grouping<string, BindableAgendaView>> GroupedAgendaList
        {
            get { return _groupedAgendaList; }
            set { this.RaiseAndSetIfChanged(ref _groupedAgendaList, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public AgendasDueForm() : base()
        {
            ListTappedCommand = new Command(OnAssignmentTypeClicked);
            // NotificationCenterPageTitle is still unset here, so the title holds only the date in
            // parentheses: weekday, month name, two-digit day and four-digit year.
            PageTitle = NotificationCenterPageTitle + " (" + DateTime.Now.ToString("dddd, MMMM dd, yyyy") + ")";
            // A right-swipe message published under this name opens the side menu.
            MessagingCenter.Subscribe<string>("", "ListViewRightSwipeAgendasDue", async (argumentAgendasDue) => { await SideMenuClicked(); });
            // Not awaited, so the constructor returns before the data arrives; failures are caught
            // inside GetAssignmentData.
            GetAssignmentData();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // Reloads only while this form is the router's current view model, so a refresh raised
            // while another page is shown is ignored here.
            if (HostScreen.Router.GetCurrentViewModel().GetType() == typeof(AgendasDueForm))
            {
                base.GetStudentData();
                await GetAssignmentData();
            }
        }

        #endregion Override Methods

        #region Command/Button Clicked(s)

        private async void OnAssignmentTypeClicked()
        {
            try
            {
                // The tapped type is only checked for null; the next screen receives every agenda
                // of the matched user, grouped by type, not just the tapped type.
                if (SelectedAgendaType != null)
                {
                    NotificationCenterForm screen = new NotificationCenterForm();
                    // Fetches the dashboard again rather than reusing AssignmentData.
                    NotificationCenterData = await ApiHelper.GetObject<DashboardView>(string.Format(TextResource.AssignmentDashboardDataAPIUrl, AppSettings.Current.SelectedStudent.ItemId), _isEnableCaching, true, true, ApiHelper.CacheTypeParam.CachingDisabled);

                    if (NotificationCenterData != null && NotificationCenterData.AgendaUsers != null)
                    {
                        // The agenda user is matched as GetAssignmentData matches it; if it is
                        // missing or has no agenda list, the screen keeps no AgendaList and
                        // grouping is skipped.
                        string userID = AppSettings.Current.IsParent ? AppSettings.Current.SelectedStudent.ItemId : AppSettings.Current.UserRefId.ToString();
                        AgendaUserView agendaUser = NotificationCenterData.AgendaUsers.FirstOrDefault(x => x.UserRefId.ToString().Equals(userID));
                        if (agendaUser?.AgendaList != null)
                        {
                            screen.AgendaDate = agendaUser.AgendaList.FirstOrDefault()?.AgendaDate?.ToString("dddd, MMMM dd, yyyy") ?? string.Empty;
                            screen.AgendaList = Mapper.Map<ObservableCollection<BindableAgendaView>>(agendaUser.AgendaList);
                        }
                    }
                    if (screen.AgendaList != null && screen.AgendaList.Count > 0)
                    {
                        // Groups by TypeTitle in order of first appearance, and each group also
                        // carries its first item. For agendas of types A, B, A this gives group A
                        // with two items, then group B with one.
                        var groupedAgendaLists = screen.AgendaList.GroupBy(agenda => agenda.TypeTitle)
                            .Select(agendaGroup => new Grouping<string, BindableAgendaView>(agendaGroup.Key, agendaGroup.Where(x => x.TypeTitle == agendaGroup.Key).FirstOrDefault(), agendaGroup));

                        // The same collection is set on this form and on the new screen.
                        GroupedAgendaList = screen.GroupedAgendaList = new ObservableCollection<Grouping<string, BindableAgendaView>>(groupedAgendaLists);

                        if (GroupedAgendaList != null )
                        {
                            foreach(var item in GroupedAgendaList)
                            {
                                if(item != null)
                                {
                                    foreach(var agendaItem in item)
                                    {
                                        if(agendaItem != null)
                                        {
                                            // Visibility is decided per group from the group's
                                            // first item. If that item's CurriculumName is empty,
                                            // every item in the group shows details; otherwise
                                            // none does.
                                            if (string.IsNullOrEmpty(item.FirstOrDefault().CurriculumName))
                                            {
                                                agendaItem.AgendaDetailsVisibility = true;
                                            }
                                            else
                                            {
                                                agendaItem.AgendaDetailsVisibility = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The detail screen is pushed as a normal page with a back button and no menu.
                    screen.MenuVisible = false;
                    screen.BackVisible = true;
                    screen.IsPopUpPage = false;
                    screen.PageTitle = NotificationCenterPageTitle + " (" + DateTime.Now.ToString("dddd, MMMM dd, yyyy") + ")";
                    // Subscribing is what runs the ReactiveUI navigate command. The selection is
                    // then cleared, so a later tap with no new selection does nothing.
                    HostScreen.Router.Navigate.Execute(screen).Subscribe();
                    SelectedAgendaType = null;
                    screen = null;
                }

            }
            catch (Exception ex)
            {
                // Any failure hides the processing indicator and is reported to App Center instead
                // of reaching the async void caller.
                await ApiHelper.HideProcessingIndicatorPopup();
                Crashes.TrackError(ex);
            }
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private async Task GetAssignmentData()
        {
            try
            {
                AssignmentData = await ApiHelper.GetObject<DashboardView>(string.Format(TextResource.AssignmentDashboardDataAPIUrl, AppSettings.Current.SelectedStudent?.ItemId), _isEnableCaching, true, true, ApiHelper.CacheTypeParam.CachingDisabled);

                // If the response is null or lists no agenda users, AgendaTypesList keeps its
                // previous contents.
                if (AssignmentData != null && AssignmentData.AgendaUsers != null && AssignmentData.AgendaUsers.Count > 0)
                {
                    // Parents see the selected student's agendas; other users are matched by their
                    // own UserRefId, compared as strings.
                    string userID = AppSettings.Current.IsParent ? AppSettings.Current.SelectedStudent.ItemId : AppSettings.Current.UserRefId.ToString();

                    AgendaUserView gradebookLearningTypeView = AssignmentData.AgendaUsers?.Where(x => x.UserRefId.ToString().Equals(userID))?.FirstOrDefault();

                    // Cleared before the lookup, so a response with no matching user leaves the
                    // list empty rather than stale.
                    AgendaTypesList.Clear();

                    if (gradebookLearningTypeView != null)
                    {
                        // Replaces the collection instead of filling it, which raises a change
                        // notification for AgendaTypesList.
                        AgendaTypesList = new ObservableCollection<AgendaView>(gradebookLearningTypeView.GetDistinctAgendaTypes());
                    }
                }
            }
            catch (Exception ex)
            {
                await ApiHelper.HideProcessingIndicatorPopup();
                Crashes.TrackError(ex);
            }
        }

        #endregion Private Method(s)
    }
}
