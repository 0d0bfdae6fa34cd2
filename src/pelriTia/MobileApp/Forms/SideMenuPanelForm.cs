/*
 * Drives the app's side menu popup. On construction it loads the menu entries and the student list
 * from AppSettings.Current and selects the first student. A tapped menu entry closes all popups,
 * then its lowercased module code is matched against a fixed set of codes. Each match builds a new
 * page view model, sets its title and sometimes its menu visibility, and navigates the shared
 * router to it unless the current view model already has that type. Some pages then open their
 * student selection. Any exception during tap handling goes to HelperMethods.DisplayException.
 */
using pelriTia.MobileApp.Helpers;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using System.Reactive;
using System.Windows.Input;
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Menu view model whose routing goes through the HostScreen inherited from ViewModelBase.
    /// </summary>
    public class SideMenuPanelForm : ViewModelBase
    {
        #region Public property

        /// <summary>
        /// Bound to the menu list's tap. The tapped BindableModuleStructureView arrives as the
        /// command parameter and is handled by ListViewTapped.
        /// </summary>
        public ICommand ListTappedCommand { get; set; }
        /// <summary>
        /// Closes every open popup when the menu's close control is clicked.
        /// </summary>
        public ICommand MenuCloseClickCommand { get; set; }
        /// <summary>
        /// RaiseAndSetIfChanged stores the value and raises a change notification only when the new
        /// value differs from the backing field.
        /// </summary>
        public IList<BindableStudentPickListItem> StudentList { get => studentList; set => this.RaiseAndSetIfChanged(ref studentList, value); }
        /// <summary>
        /// Starts as the first entry of StudentList, or as an empty item when the list is null or
        /// empty.
        /// </summary>
        public BindableStudentPickListItem SelectedStudent { get => selectedStudent; set => this.RaiseAndSetIfChanged(ref selectedStudent, value); }
        /// <summary>
        /// Menu entries shown in the panel. Each entry's ModuleCode picks the page opened in
        /// ListViewTapped.
        /// </summary>
        public IList<BindableModuleStructureView> MenuStructureList { get => menuStructureList; set => this.RaiseAndSetIfChanged(ref menuStructureList, value); }
        #endregion

        #region Private property
        /// <summary>
        /// Starts as an empty list so bindings have a list before InitializePage replaces it with
        /// the list from settings.
        /// </summary>
        private IList<BindableStudentPickListItem> studentList = new List<BindableStudentPickListItem>();
        /// <summary>
        /// Starts as an empty item rather than null.
        /// </summary>
        private BindableStudentPickListItem selectedStudent = new BindableStudentPickListItem();
        
        private IList<BindableModuleStructureView> menuStructureList = new List<BindableModuleStructureView>();
        #endregion

        #region Constructors

        /// <summary>
        /// hostscreen is optional and goes to ViewModelBase, which provides the HostScreen used for
        /// navigation.
        /// </summary>
        public SideMenuPanelForm(IScreen hostscreen = null) : base(hostscreen)
        {
            InitializePage();
        }

        private void InitializePage()
        {
            // Command<T> hands the typed command parameter, the tapped menu entry, to
            // ListViewTapped.
            ListTappedCommand = new Command<BindableModuleStructureView>(ListViewTapped);
            MenuCloseClickCommand = new Command(MenuCloseClicked);
            // The panel shows whatever lists AppSettings.Current holds when this view model is
            // built. Later changes to the settings are not picked up unless these properties are
            // set again.
            MenuStructureList = AppSettings.Current.MenuStructureList;
            StudentList = AppSettings.Current.StudentList;
            // Example: with three students, SelectedStudent becomes StudentList[0]. With a null or
            // empty list it becomes a new empty item, so it is not null after construction.
            SelectedStudent = (StudentList != null && StudentList.Count > 0) ? StudentList[0] : new BindableStudentPickListItem();
        }
        private void MenuCloseClicked(object obj)
        {
            // PopAllAsync is called only when the popup stack holds at least one page.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                // Animated close of all popups. The returned task is not awaited, so the method
                // returns while the popups are still closing.
                PopupNavigation.Instance.PopAllAsync(true);
            }
        }

        private void ListViewTapped(BindableModuleStructureView obj)
        {
            try
            {
                // A null parameter does nothing, not even closing the popups.
                if (obj != null)
                {
                    // Popups close for every non-null tap, even when the module code matches none
                    // of the branches below.
                    PopupNavigation.Instance.PopAllAsync(true);
                    // The lowercased code is written back into the tapped entry, so matching
                    // ignores case. For example, "TimeTable" becomes "timetable". A null
                    // ModuleCode throws here, and the catch block reports it.
                    obj.ModuleCode = obj.ModuleCode.ToLower();
                    // Codes are compared with the exact lowercase strings below. An unknown code
                    // only closes the popups.
                    if (obj.ModuleCode.Equals("home"))
                    {
                        // IsPageLoaded is set on the home view model before it is routed to.
                        HomeForm homePage = new HomeForm() { IsPageLoaded = true };
                        // Navigation is skipped when the router's current view model is already of
                        // the target type. In that case the instance built here is not pushed. The
                        // same check is repeated in every branch.
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(HomeForm))
                        {
                            // The ReactiveCommand Execute result only runs once subscribed, so
                            // Subscribe is what actually performs the navigation.
                            HostScreen.Router.Navigate.Execute(homePage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("calendar"))
                    {
                        CalendarForm studentListPage = new CalendarForm();
                        // The page title comes from the menu entry's ModuleName.
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(CalendarForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }                        
                        // Called on the instance built here, whether or not it was pushed.
                        // Calendar, cashless campus, timetable, bus tracking, exams, report cards,
                        // attendance, teacher appointment, conduct and daily marks call
                        // OpenStudentSelection(false). The other branches do not.
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("cashlesscampus"))
                    {
                        CampusKeyForm studentListPage = new CampusKeyForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(CampusKeyForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("timetable"))
                    {
                        TimeTableForm studentListPage = new TimeTableForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        // Sets MenuVisible on the new timetable view model before navigation.
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(TimeTableForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("communication"))
                    {
                        CommunicationForm communicationInboxPage = new CommunicationForm();
                        communicationInboxPage.MenuVisible = true;
                        // The communication page is titled from TextResource.InboxText, not from
                        // the menu entry's name.
                        communicationInboxPage.PageTitle = TextResource.InboxText;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(CommunicationForm))
                        {
                            HostScreen.Router.Navigate.Execute(communicationInboxPage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("bustracking"))
                    {
                        BusTrackingForm busTrackingPage = new BusTrackingForm();
                        busTrackingPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(BusTrackingForm))
                        {
                            HostScreen.Router.Navigate.Execute(busTrackingPage).Subscribe();
                        }
                        
                        busTrackingPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("exams"))
                    {
                        ExamForm examPage = new ExamForm();
                        examPage.PageTitle = obj.ModuleName;
                        examPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(ExamForm))
                        {
                            HostScreen.Router.Navigate.Execute(examPage).Subscribe();
                        }
                        
                        examPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("complaints"))
                    {
                        ComplaintsForm studentListPage = new ComplaintsForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(ComplaintsForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("settings"))
                    {
                        SettingsForm studentListPage = new SettingsForm();
                        studentListPage.MenuVisible = true;
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(SettingsForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("reportcards"))
                    {
                        ReportCardForm studentListPage = new ReportCardForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(ReportCardForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("messagefromschool"))
                    {
                        MessageFromSchoolForm studentListPage = new MessageFromSchoolForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(MessageFromSchoolForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }

                    else if (obj.ModuleCode.Equals("eventsholidays"))
                    {
                        EventForm studentListPage = new EventForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(EventForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }

                    else if (obj.ModuleCode.Equals("financialstatus"))
                    {
                        FinancialStatusForm studentListPage = new FinancialStatusForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(FinancialStatusForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }

                    else if (obj.ModuleCode.Equals("attendance"))
                    {
                        AttendanceForm studentListPage = new AttendanceForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        // The attendance type and group are requested on the new view model before
                        // it is routed to, and before its student selection is opened.
                        studentListPage.GetAttendanceType();
                        // Runs after GetAttendanceType, on the same instance that may be pushed.
                        studentListPage.GetAttendanceGroup();
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(AttendanceForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                        // Opens student selection on the new attendance view model after the
                        // navigation step.
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("contactus"))
                    {
                        ContactUsForm studentListPage = new ContactUsForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(ContactUsForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("teacherappointment"))
                    {
                        TeacherAppointmentForm studentListPage = new TeacherAppointmentForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(TeacherAppointmentForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("conduct"))
                    {
                        ConductForm studentListPage = new ConductForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        // Conduct gets a visible menu and student selection, like timetable and
                        // exams.
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(ConductForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                        studentListPage.OpenStudentSelection(false);
                    }
                    else if (obj.ModuleCode.Equals("familyappointment"))
                    {
                        FamilyAppointmentForm studentListPage = new FamilyAppointmentForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(FamilyAppointmentForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }
                    else if (obj.ModuleCode.Equals("studentattendance"))
                    {
                        StudentAttendanceFilterForm studentListPage = new StudentAttendanceFilterForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        // The filter page's InitializePage is called here on the new instance
                        // before navigation.
                        studentListPage.InitializePage();
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(StudentAttendanceFilterForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        
                    }

                    else if (obj.ModuleCode.Equals("dailymarks"))
                    {
                        DailyMarksForm studentListPage = new DailyMarksForm();
                        studentListPage.PageTitle = obj.ModuleName;
                        studentListPage.MenuVisible = true;
                        if (HostScreen.Router.GetCurrentViewModel().GetType() != typeof(DailyMarksForm))
                        {
                            HostScreen.Router.Navigate.Execute(studentListPage).Subscribe();
                        }
                        // Daily marks is the last branch. Codes after this point are ignored apart
                        // from the popup close at the start.
                        studentListPage.OpenStudentSelection(false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from popup handling, code matching or routing is passed to
                // DisplayException with an empty second argument instead of propagating out of the
                // command.
                HelperMethods.DisplayException(ex, "");
            }
        }
        #endregion
    }
}
