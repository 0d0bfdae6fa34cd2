/*
 * Loads the appointments booked with the user, keyed by AppSettings.Current.UserRefId, and lets
 * each one be opened, approved or completed. Approve and complete both go through UpdateStatus,
 * which the detail form also calls through the reference it receives in OpenAppointment. A
 * successful change reloads the whole list from the portal. Load and update errors are shown to
 * the user rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The appointments that families booked with the user, with their state. An appointment
    /// opens its detail; approve and complete change its state at the portal.
    /// </summary>
    public class FamilyAppointmentForm : ViewModelBase
    {
        #region Public property

        public ICommand FamilyAppointmentListTappedCommand { get; set; }
        public ICommand ApproveClickCommand { get; set; }
        public ICommand CompleteClickCommand { get; set; }

        IList<AppointmentBookingView> _bindableFamilyAppointmentList = new List<AppointmentBookingView>();
        public IList<AppointmentBookingView> BindableFamilyAppointmentList
        {
            get => _bindableFamilyAppointmentList;
            set => this.RaiseAndSetIfChanged(ref _bindableFamilyAppointmentList, value);
        }

        AppointmentBookingView _selectedAppointment;
        public AppointmentBookingView SelectedAppointment
        {
            get => _selectedAppointment;
            set => this.RaiseAndSetIfChanged(ref _selectedAppointment, value);
        }

        /// <summary>
        /// Starts true, so the form counts as having appointments until a load says otherwise.
        /// </summary>
        bool _isAppointmentsAvailable = true;
        public bool IsAppointmentsAvailable
        {
            get => _isAppointmentsAvailable;
            set => this.RaiseAndSetIfChanged(ref _isAppointmentsAvailable, value);
        }

        string _noDataFound;
        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }
        #endregion

        #region Constructors

        public FamilyAppointmentForm(IScreen hostscreen = null) : base(hostscreen)
        {
            FamilyAppointmentListTappedCommand = new Command<AppointmentBookingView>(OpenAppointment);
            ApproveClickCommand = new Command<AppointmentBookingView>(async appointment => await UpdateStatus(appointment, "Approved"));
            CompleteClickCommand = new Command<AppointmentBookingView>(async appointment => await UpdateStatus(appointment, "Completed"));
            // Async void: the constructor returns before the list arrives.
            GetFamilyAppointmentList();
        }
        #endregion

        #region Public methods

        public async void GetFamilyAppointmentList()
        {
            try
            {
                // A null answer becomes an empty list, so the Count below never sees null.
                BindableFamilyAppointmentList = await ApiHelper.GetObject<List<AppointmentBookingView>>(string.Format(TextResource.FamilyAppointmentListApiUrl,
                    AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<AppointmentBookingView>();
                IsAppointmentsAvailable = BindableFamilyAppointmentList.Count > 0;
                // The message is empty whenever appointments exist, and
                // TextResource.NoAppointmentsMessage otherwise.
                NoDataFound = IsAppointmentsAvailable ? string.Empty : TextResource.NoAppointmentsMessage;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>
        /// Sets the appointment's state at the portal, shows the portal's message and reloads the
        /// list; true when the portal changed it.
        /// </summary>
        public async Task<bool> UpdateStatus(AppointmentBookingView appointment, string status)
        {
            try
            {
                // status is passed as given; this code uses "Approved" and "Completed".
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.UpdateAppointmentStatusApiUrl,
                    appointment.AppointmentBookingId, status), AppSettings.Current.ApiUrl);
                // The alert is awaited before any reload starts, and the message is shown on
                // failure too.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                // The reload is async void and not awaited, so true is returned before the new
                // list arrives.
                if (result.Success)
                    GetFamilyAppointmentList();
                return result.Success;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
                // Failing to reach the portal counts as no change.
                return false;
            }
        }
        #endregion

        #region Private methods

        void OpenAppointment(AppointmentBookingView appointment)
        {
            if (appointment == null)
                return;
            // The selection is cleared; the tapped appointment travels in the new form instead.
            SelectedAppointment = null;
            // Passing this gives the detail form the same UpdateStatus, so changes made there
            // refresh this list.
            HostScreen.Router.Navigate.Execute(new FamilyAppointmentDetailForm(this)
            {
                PageTitle = PageTitle,
                BackVisible = true,
                FamilyAppointmentObject = appointment
            }).Subscribe();
        }
        #endregion
    }
}
