/*
 * Backs the popup in which a date and time slot are chosen for an appointment with a teacher, then
 * books it. Choosing SelectedDate refilters AppointmentTimeList to the slots on that date, so
 * AppointmentAvailableTimeData must be populated before a date is set. A slot tap asks for
 * confirmation, using a native two-button alert on Android and DisplayAlert elsewhere.
 * BookAppointment then posts the booking and, on success, broadcasts "CreateAppointment" and
 * closes every popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Akavache;
using pelriTia.Common.Helpers;
using pelriTia.Common.Helpers.Extensions;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class RequestAppointmentPopupForm : ViewModelBase
    {
        private List<string> testList = new List<string>();

        public ICommand TimeSlotClickCommand { get; set; }

        public ICommand CloseClickCommand { get; set; }
        public List<string> TestList
        {
            get => testList;
            set => this.RaiseAndSetIfChanged(ref testList, value);
        }

        AppointmentAvailableTimeView _appointmentAvailableTimeData = new AppointmentAvailableTimeView();
        public AppointmentAvailableTimeView AppointmentAvailableTimeData
        {
            get => _appointmentAvailableTimeData;
            set => this.RaiseAndSetIfChanged(ref _appointmentAvailableTimeData, value);
        }

        IEnumerable<AppointmentAvailableTimeView> _appointmentDateList = new List<AppointmentAvailableTimeView>();
        public IEnumerable<AppointmentAvailableTimeView> AppointmentDateList
        {
            get => _appointmentDateList;
            set => this.RaiseAndSetIfChanged(ref _appointmentDateList, value);
        }

        IEnumerable<AppointmentAvailableTimeView> _appointmentTimeList = new List<AppointmentAvailableTimeView>();
        public IEnumerable<AppointmentAvailableTimeView> AppointmentTimeList
        {
            get => _appointmentTimeList;
            set => this.RaiseAndSetIfChanged(ref _appointmentTimeList, value);
        }

        AppointmentAvailableTimeView _selectedDate = new AppointmentAvailableTimeView();
        public AppointmentAvailableTimeView SelectedDate
        {
            get => _selectedDate;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedDate, value);
                // Matches slots by BookingDateFormatted, the formatted date string, not the raw
                // date; the filter reads the property after it has been assigned, so it always
                // uses the new value.
                AppointmentTimeList = AppointmentAvailableTimeData.appointmentAvailableTimesList.Where(x => x.BookingDateFormatted == SelectedDate.BookingDateFormatted).ToList();
            } 
        }

        AppointmentAvailableTimeView _selectedTime = new AppointmentAvailableTimeView();
        public AppointmentAvailableTimeView SelectedTime
        {
            get => _selectedTime;
            set => this.RaiseAndSetIfChanged(ref _selectedTime, value);
        }

        TeacherCurriculumListView _selectedTeacherCurriculum;
        public TeacherCurriculumListView SelectedTeacherCurriculum
        {
            get => _selectedTeacherCurriculum;
            set => this.RaiseAndSetIfChanged(ref _selectedTeacherCurriculum, value);
        }

        public RequestAppointmentPopupForm(IScreen hostscreen = null) : base(hostscreen)
        {
            TimeSlotClickCommand = new Command(TimeSlotSelected);
            CloseClickCommand = new Command(CloseClicked);
        }

        /// <summary>
        /// Needs SelectedDate, SelectedTime and SelectedTeacherCurriculum to be set; a null one
        /// throws while the message is built and is shown by the outer catch.
        /// </summary>
        private async void TimeSlotSelected(object obj)
        {
            try
            {
                if (Device.RuntimePlatform == "Android")
                {
                    // The slot time is printed in 12-hour form, for example "02:30 PM". The answer
                    // arrives through the callback, which may run after the outer try has
                    // finished, so the callback catches its own booking failures.
                    Xamarin.Forms.DependencyService.Get<DependencyService.INativeServices>().ShowAlertWithTwoButtons("", string.Format(TextResource.AppointmentConfirmationMessage, SelectedDate.BookingDateFormatted, SelectedTime.TimeSlot.ToDateTime().ToString("hh:mm tt"), SelectedTeacherCurriculum.TeacherName), TextResource.YesText, TextResource.NoText, async delegate (bool action)
                    {
                        if (action)
                        {
                            try
                            {
                                await BookAppointment();
                            }
                            catch (Exception ex)
                            {
                                HelperMethods.DisplayException(ex, this.PageTitle);
                            }
                        }
                    });
                }
                else
                {
                    // This call passes an extra Environment.NewLine argument to the format, which
                    // the Android call does not.
                    if (await Application.Current.MainPage.DisplayAlert("", string.Format(TextResource.AppointmentConfirmationMessage, SelectedDate.BookingDateFormatted, SelectedTime.TimeSlot.ToDateTime().ToString("hh:mm tt"), SelectedTeacherCurriculum.TeacherName, Environment.NewLine), TextResource.YesText, TextResource.NoText))
                    {
                        await BookAppointment();
                    }
                }
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, this.PageTitle);
            }
        }

        /// <summary>
        /// The URL carries the teacher id, the selected student's ItemId, the date through
        /// ToPickerDateFormatted, the raw slot value, the settings id and the teacher name.
        /// </summary>
        async System.Threading.Tasks.Task<bool> BookAppointment()
        {
            var bookResult = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.BookTeacherAppointmentApiUrl, SelectedTeacherCurriculum.TeacherId, AppSettings.Current.SelectedStudent.ItemId, SelectedDate.BookingDate.ToPickerDateFormatted(), SelectedTime.TimeSlot, SelectedTeacherCurriculum.AppointmentSettingsId, SelectedTeacherCurriculum.TeacherName), AppSettings.Current.ApiUrl);
            // On an unsuccessful result nothing is shown and the popup stays open; a null result
            // throws to the caller's catch.
            if (bookResult.Success)
            {
                await HelperMethods.ShowAlert("", TextResource.AppointmentUpdatedSuccess);
                // Subscribers get the teacher's curriculum entry through this message before all
                // popups are popped.
                MessagingCenter.Send<TeacherCurriculumListView>(SelectedTeacherCurriculum, "CreateAppointment");
                await PopupNavigation.Instance.PopAllAsync(true);
            }
            // Returns true whether or not the booking succeeded; callers only await it.
            return true;
        }

        /// <summary>
        /// Removes only the last popup on the stack, and nothing happens when the stack is empty.
        /// </summary>
        private async void CloseClicked(object obj)
        {
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                var dialog = PopupNavigation.Instance.PopupStack.Reverse().FirstOrDefault();
                await PopupNavigation.Instance.RemovePageAsync(dialog);
            }
        }
    }
}
