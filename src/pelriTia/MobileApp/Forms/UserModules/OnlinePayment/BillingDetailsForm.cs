/*
 * Collects the payer's billing fields and checks them, then runs a two-step one-time-password
 * exchange with the portal before moving to ConfirmPaymentForm. MerchantName, OrderNumber,
 * AcademicYear and Amount are filled in by whoever creates the form, and OrderNumber is sent in
 * both requests. Proceed validates, posts the send request and opens OtpPopup with this form as
 * its binding context, so the popup's entry and button act on OneTimePassword and
 * ContinueOTPCommand here. Each text-changed command hides its field's error as the user types,
 * and validation recomputes every error flag on the next attempt.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    /// <summary>
    /// The payer's billing details for an order. Proceeding has the portal send a one-time
    /// password to the e-mail address; the password confirmed, the payment is confirmed next.
    /// </summary>
    public class BillingDetailsForm : ViewModelBase
    {
        #region Variable(s)

        private string _firstName;
        private string _lastName;
        private string _email;
        private bool _isFirstNameErrorMessageVisible;
        private bool _isLastNameErrorMessageVisible;
        private bool _isStreetOneErrorMessageVisible;
        private bool _isEmailErrorMessageVisible;
        private bool _isInvalidEmailErrorMessageVisible;
        private string _otpEmailActionMessage;
        private bool _isOtpEmailActionMessageVisible;

        #endregion Variable(s)

        #region Public Properties

        public ICommand FirstNameTextChangedCommand { get; set; }
        public ICommand LastNameTextChangedCommand { get; set; }
        public ICommand EmailTextChangedEventCommand { get; set; }
        public ICommand ProceedCommand { get; set; }
        public ICommand ContinueOTPCommand { get; set; }

        public string MerchantName { get; set; }
        public string OrderNumber { get; set; }
        public string AcademicYear { get; set; }
        public decimal Amount { get; set; }

        public string FirstName
        {
            get { return _firstName; }
            set { this.RaiseAndSetIfChanged(ref _firstName, value); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { this.RaiseAndSetIfChanged(ref _lastName, value); }
        }

        /// <summary>
        /// Plain properties with no change notice; the view writes them, and IsValid reads
        /// StreetOne.
        /// </summary>
        public string StreetOne { get; set; }
        public string StreetTwo { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public string PostCode { get; set; }
        public string PhoneNumber { get; set; }

        public string Email
        {
            get { return _email; }
            set { this.RaiseAndSetIfChanged(ref _email, value); }
        }

        public string MandatoryFieldErrorMessage => TextResource.MandatoryFieldErrorMessage;
        public string InvalidEmailErrorMessage => TextResource.InvalidEmailErrorMessage;

        public bool IsFirstNameErrorMessageVisible
        {
            get { return _isFirstNameErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isFirstNameErrorMessageVisible, value); }
        }

        public bool IsLastNameErrorMessageVisible
        {
            get { return _isLastNameErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isLastNameErrorMessageVisible, value); }
        }

        public bool IsStreetOneErrorMessageVisible
        {
            get { return _isStreetOneErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isStreetOneErrorMessageVisible, value); }
        }

        public bool IsEmailErrorMessageVisible
        {
            get { return _isEmailErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isEmailErrorMessageVisible, value); }
        }

        public bool IsInvalidEmailErrorMessageVisible
        {
            get { return _isInvalidEmailErrorMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isInvalidEmailErrorMessageVisible, value); }
        }

        public string OneTimePassword { get; set; }

        public string OtpEmailActionMessage
        {
            get { return _otpEmailActionMessage; }
            set { this.RaiseAndSetIfChanged(ref _otpEmailActionMessage, value); }
        }

        public bool IsOtpEmailActionMessageVisible
        {
            get { return _isOtpEmailActionMessageVisible; }
            set { this.RaiseAndSetIfChanged(ref _isOtpEmailActionMessageVisible, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public BillingDetailsForm() : base()
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            BackVisible = true;
            // Typing clears only the error flag; the field is checked again on the next Proceed.
            FirstNameTextChangedCommand = new Command(() => IsFirstNameErrorMessageVisible = false);
            LastNameTextChangedCommand = new Command(() => IsLastNameErrorMessageVisible = false);
            // One assignment chain clears both e-mail errors, the blank one and the badly formed
            // one.
            EmailTextChangedEventCommand = new Command(() => IsEmailErrorMessageVisible = IsInvalidEmailErrorMessageVisible = false);
            ProceedCommand = new Command(OnProceedClicked);
            ContinueOTPCommand = new Command(OnContinueOtpClicked);
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        /// <summary>Names, first street and a well-formed e-mail address are needed before any request.</summary>
        private bool IsValid()
        {
            // Every flag is recomputed on each call, so errors corrected since the last try are
            // hidden and all remaining ones show together.
            IsFirstNameErrorMessageVisible = string.IsNullOrWhiteSpace(FirstName);
            IsLastNameErrorMessageVisible = string.IsNullOrWhiteSpace(LastName);
            IsStreetOneErrorMessageVisible = string.IsNullOrWhiteSpace(StreetOne);
            IsEmailErrorMessageVisible = string.IsNullOrWhiteSpace(Email);
            IsInvalidEmailErrorMessageVisible = !IsEmailErrorMessageVisible && !Regex.IsMatch(Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
            return !(IsFirstNameErrorMessageVisible || IsLastNameErrorMessageVisible || IsStreetOneErrorMessageVisible
                || IsEmailErrorMessageVisible || IsInvalidEmailErrorMessageVisible);
        }

        private async void OnProceedClicked()
        {
            if (!IsValid())
                return;
            try
            {
                // Both values are escaped for the URL. A null OrderNumber makes
                // Uri.EscapeDataString throw, and the catch below shows that to the user.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SendPaymentOtpApiUrl,
                    Uri.EscapeDataString(OrderNumber), Uri.EscapeDataString(Email.Trim())), AppSettings.Current.ApiUrl);
                // The popup is bound to this form, so the password entered lands in
                // OneTimePassword here. On failure the portal's own message is shown and no popup
                // opens.
                if (result.Success)
                    await PopupNavigation.Instance.PushAsync(new OtpPopup { BindingContext = this });
                else
                    await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The password the portal sent is checked by the portal; an empty one is refused here.</summary>
        private async void OnContinueOtpClicked()
        {
            // The required-message text is set on every call, so a portal message left from an
            // earlier failure is replaced before the check.
            IsOtpEmailActionMessageVisible = string.IsNullOrWhiteSpace(OneTimePassword);
            OtpEmailActionMessage = TextResource.OtpRequiredMessage;
            if (IsOtpEmailActionMessageVisible)
                return;
            try
            {
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.VerifyPaymentOtpApiUrl,
                    Uri.EscapeDataString(OrderNumber), Uri.EscapeDataString(OneTimePassword.Trim())), AppSettings.Current.ApiUrl);
                if (!result.Success)
                {
                    // The portal's reason replaces the required-message text, and the popup stays
                    // open for another try.
                    OtpEmailActionMessage = result.Message;
                    IsOtpEmailActionMessageVisible = true;
                    return;
                }
                // Only after the portal confirms the password is the popup closed and the
                // confirmation page opened.
                await PopupNavigation.Instance.PopAsync();
                // This form is handed over whole as BillingDetails, along with the year and amount
                // it was given.
                HostScreen.Router.Navigate.Execute(new ConfirmPaymentForm { AcademicYear = AcademicYear, Amount = Amount, BillingDetails = this }).Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)
    }
}
