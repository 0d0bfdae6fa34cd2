/*
 * Starts an online payment from the billing details and amount passed in, then opens the payment
 * page in a web view. The portal returns the payment page's address. BillingDetails and Amount
 * must be set before the command runs, as OnConfirmToPayNowClicked reads them only at that point.
 * If the request or any step before navigation throws, the catch shows the error on this page and
 * no navigation happens.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    /// <summary>
    /// The last look at the payment; confirming has the portal start it and opens the payment page
    /// at the address the portal gives.
    /// </summary>
    public class ConfirmPaymentForm : ViewModelBase
    {
        #region Public Properties

        public ICommand ConfirmToPayNowCommand { get; set; }
        public string AcademicYear { get; set; }
        public decimal Amount { get; set; }
        public BillingDetailsForm BillingDetails { get; set; }

        #endregion Public Properties

        #region Constructor(s)

        public ConfirmPaymentForm() : base()
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            BackVisible = true;
            ConfirmToPayNowCommand = new Command(OnConfirmToPayNowClicked);
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        private async void OnConfirmToPayNowClicked()
        {
            try
            {
                var billing = BillingDetails;
                // Each value fills the placeholder at its own index in the CreatePaymentApiUrl
                // format, so this order must match that format. The amount uses invariant culture,
                // so 1234.5 is sent as "1234.5" whatever the device's culture.
                var values = new[] { billing.OrderNumber, Amount.ToString(CultureInfo.InvariantCulture), billing.FirstName, billing.LastName, billing.StreetOne,
                    billing.StreetTwo, billing.City, billing.Area, billing.PostCode, billing.PhoneNumber, billing.Email };
                // Each value is trimmed, a null becomes empty, and the result is percent-escaped.
                // That way spaces, & or # in a name or address cannot split the query. ConvertAll
                // hands the results to Format as objects for its argument array.
                var paymentPageUrl = await ApiHelper.PostRequest<string>(string.Format(TextResource.CreatePaymentApiUrl,
                    Array.ConvertAll(values, value => (object)Uri.EscapeDataString(value?.Trim() ?? string.Empty))), AppSettings.Current.ApiUrl);
                // The portal's answer is resolved against ApiUrl as base. A relative path is
                // joined to the API host, and an absolute address replaces the base.
                var screen = new PaymentWebViewForm
                {
                    OrderNumber = billing.OrderNumber,
                    WebViewUrl = new Uri(new Uri(AppSettings.Current.ApiUrl), paymentPageUrl).ToString()
                };
                // Execute on a ReactiveUI command only runs once subscribed, hence the empty
                // Subscribe.
                HostScreen.Router.Navigate.Execute(screen).Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)
    }
}
