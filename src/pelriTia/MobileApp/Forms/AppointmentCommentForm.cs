/*
 * Sends a parent's comment on one teacher appointment. A blank comment only raises the error flag.
 * Otherwise the booking id and the escaped comment go into the request address, the portal's
 * message is shown, and the page goes back only when the portal reports success.
 * SelectedTeacherAppointment must be set before submitting, since its booking id is read for the
 * request.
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
    /// One booked teacher appointment and the parent's comment on it, posted to the portal.
    /// </summary>
    public class AppointmentCommentForm : ViewModelBase
    {
        #region Public property

        public ICommand SubmitClickCommand { get; set; }

        AppointmentBookingView _selectedTeacherAppointment;
        public AppointmentBookingView SelectedTeacherAppointment
        {
            get => _selectedTeacherAppointment;
            set => this.RaiseAndSetIfChanged(ref _selectedTeacherAppointment, value);
        }

        string _parentComments;
        public string ParentComments
        {
            get => _parentComments;
            set => this.RaiseAndSetIfChanged(ref _parentComments, value);
        }

        bool _isCommentsErrVisible;
        public bool IsCommentsErrVisible
        {
            get => _isCommentsErrVisible;
            set => this.RaiseAndSetIfChanged(ref _isCommentsErrVisible, value);
        }
        #endregion

        #region Constructors

        public AppointmentCommentForm(IScreen hostscreen = null) : base(hostscreen)
        {
            SubmitClickCommand = new Command(SubmitComments);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// An empty comment shows the page's error; otherwise the comment is posted, the portal's
        /// message shown, and on success the page goes back.
        /// </summary>
        async void SubmitComments()
        {
            // Whitespace-only text counts as empty. The flag both shows the error and stops the
            // request.
            IsCommentsErrVisible = string.IsNullOrWhiteSpace(ParentComments);
            if (IsCommentsErrVisible)
                return;
            try
            {
                // The comment is escaped because it travels in the address; a space, for example,
                // becomes %20.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveParentCommentsApiUrl,
                    SelectedTeacherAppointment.AppointmentBookingId, Uri.EscapeDataString(ParentComments)), AppSettings.Current.ApiUrl);
                // Shown whether or not the save succeeded, so a refusal's reason reaches the user.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
