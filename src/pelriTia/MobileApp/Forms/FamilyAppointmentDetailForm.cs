/*
 * Shows one appointment and acts on it. Comments go to the portal through their own request, while
 * status changes go through the list form's UpdateStatus, so that form's list is reloaded as well.
 * After a successful status change the router goes back to the list.
 */
using System;
using System.Reactive;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One family appointment: the user's comments on it are saved to the portal, and its action
    /// button approves it, or completes it once approved.
    /// </summary>
    public class FamilyAppointmentDetailForm : ViewModelBase
    {
        /// <summary>
        /// Set by FamilyAppointmentForm when it opens this page; the status command calls
        /// UpdateStatus through it.
        /// </summary>
        readonly FamilyAppointmentForm _appointmentList;

        #region Public property

        public ICommand SubmitClickCommand { get; set; }
        public ICommand AppointmentStatusClickCommand { get; set; }

        AppointmentBookingView _familyAppointmentObject;
        public AppointmentBookingView FamilyAppointmentObject
        {
            get => _familyAppointmentObject;
            set => this.RaiseAndSetIfChanged(ref _familyAppointmentObject, value);
        }
        #endregion

        #region Constructors

        public FamilyAppointmentDetailForm(FamilyAppointmentForm appointmentList = null, IScreen hostscreen = null) : base(hostscreen)
        {
            _appointmentList = appointmentList;
            SubmitClickCommand = new Command(SaveComments);
            AppointmentStatusClickCommand = new Command(async () =>
            {
                // An approved appointment is completed and any other is approved. On failure the
                // user stays on this page.
                if (await _appointmentList.UpdateStatus(FamilyAppointmentObject, FamilyAppointmentObject.IsApproved ? "Completed" : "Approved"))
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
            });
        }
        #endregion

        #region Private methods

        async void SaveComments()
        {
            try
            {
                // The comments are URL-escaped into the address, and null is sent as empty.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveTeacherCommentsApiUrl,
                    FamilyAppointmentObject.AppointmentBookingId, Uri.EscapeDataString(FamilyAppointmentObject.TeacherComments ?? string.Empty)), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the comments were saved.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
