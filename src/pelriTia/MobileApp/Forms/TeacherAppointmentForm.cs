/*
 * Loads the selected child's teachers and booked appointments, pairs each teacher with their own
 * appointments, and publishes the result as StudentAppointments for binding. Three commands act on
 * that list: a teacher's request fetches free times and opens the booking popup, a comment
 * navigates to AppointmentCommentForm through the host router, and a delete posts to the portal
 * and reloads on success. A "CreateAppointment" message from TeacherCurriculumListView also
 * triggers a reload. Failures in each path are shown with PageTitle instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Form of the teacher appointment page: the selected child's teachers with their courses,
    /// each with the appointments booked with them. A teacher's request opens the booking popup;
    /// an appointment opens for a comment or is deleted.
    /// </summary>
    public class TeacherAppointmentForm : ViewModelBase
    {
        #region Public property

        public ICommand RequestAppointmentClickCommand { get; set; }
        public ICommand CommentClickCommand { get; set; }
        public ICommand DeleteClickCommand { get; set; }

        IList<TeacherAppointmentGroup> _studentAppointments = new List<TeacherAppointmentGroup>();
        public IList<TeacherAppointmentGroup> StudentAppointments
        {
            get => _studentAppointments;
            // Each load assigns a new list rather than changing the old one, which is what makes
            // this setter raise the change notification.
            set => this.RaiseAndSetIfChanged(ref _studentAppointments, value);
        }
        #endregion

        #region Constructors

        public TeacherAppointmentForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // The parameter is a whole group, and only its Teacher goes to the popup loader.
            RequestAppointmentClickCommand = new Command<TeacherAppointmentGroup>(async teacher => await OpenRequestAppointment(teacher.Teacher));
            // ReactiveUI's Navigate.Execute returns an observable that does nothing until it is
            // subscribed, so the Subscribe call is what actually navigates.
            CommentClickCommand = new Command<AppointmentBookingView>(appointment => HostScreen.Router.Navigate.Execute(
                new AppointmentCommentForm { PageTitle = PageTitle, BackVisible = true, SelectedTeacherAppointment = appointment }).Subscribe());
            DeleteClickCommand = new Command<AppointmentBookingView>(async appointment => await DeleteAppointment(appointment));
            // The booking popup sends it once the portal has booked the slot.
            MessagingCenter.Subscribe<TeacherCurriculumListView>(this, "CreateAppointment", teacher => GetStudentData());
            // GetStudentData is async void, so the constructor returns before the data arrives,
            // and StudentAppointments stays empty until then.
            GetStudentData();
        }
        #endregion

        #region Public methods

        /// <summary>Loads the selected child's teachers and their booked appointments.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // With no selected student this is null, and string.Format puts empty text into
                // the URL.
                var studentId = AppSettings.Current.SelectedStudent?.ItemId;
                // A null response becomes an empty list so the grouping below still runs; the two
                // requests run one after the other.
                var teachers = await ApiHelper.GetObject<List<TeacherCurriculumListView>>(string.Format(TextResource.TeacherCurriculumListApiUrl,
                    studentId), false, true, false, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<TeacherCurriculumListView>();
                var appointments = await ApiHelper.GetObject<List<AppointmentBookingView>>(string.Format(TextResource.TeacherAppointmentListApiUrl,
                    studentId), false, false, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<AppointmentBookingView>();
                // Every teacher gets a group, even one with no appointments, while appointments
                // that match no teacher are dropped: teachers A and B with appointments for A, A
                // and C give A with two and B with none.
                StudentAppointments = teachers.Select(teacher => new TeacherAppointmentGroup(teacher,
                    appointments.Where(appointment => appointment.TeacherId == teacher.TeacherId))).ToList();
            }
            catch (Exception ex)
            {
                // After a failure, the previous StudentAppointments stays in place.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion

        #region Private methods

        /// <summary>Opens the booking popup with the teacher's free dates and slots.</summary>
        async Task OpenRequestAppointment(TeacherCurriculumListView teacher)
        {
            try
            {
                var availableTimes = await ApiHelper.GetObject<AppointmentAvailableTimeView>(string.Format(TextResource.AppointmentAvailableTimeApiUrl,
                    teacher.TeacherId, teacher.AppointmentSettingsId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // The date list keeps the first slot of each formatted booking date, so three
                // slots on one day and one slot on the next give two dates.
                var form = new RequestAppointmentPopupForm
                {
                    PageTitle = PageTitle,
                    SelectedTeacherCurriculum = teacher,
                    AppointmentAvailableTimeData = availableTimes,
                    AppointmentDateList = availableTimes.appointmentAvailableTimesList.GroupBy(x => x.BookingDateFormatted).Select(x => x.First()).ToList()
                };
                // The popup is pushed with animation.
                await PopupNavigation.Instance.PushAsync(new RequestAppointmentPopup { BindingContext = form }, true);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        async Task DeleteAppointment(AppointmentBookingView appointment)
        {
            try
            {
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.DeleteTeacherAppointmentApiUrl,
                    appointment.AppointmentBookingId), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the delete succeeded.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                // The list is reloaded only after a successful delete.
                if (result.Success)
                    GetStudentData();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
