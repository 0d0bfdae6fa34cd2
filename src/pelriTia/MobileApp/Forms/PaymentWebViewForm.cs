using System;
using System.Web;
using AutoMapper;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The payment provider's page for an order. When it leads to the portal's success, failure
    /// or cancel address, the app shows the tax receipt, the failure or the cancellation.
    /// </summary>
    public class PaymentWebViewForm : ViewModelBase
    {
        string _webViewUrl;
        public string WebViewUrl
        {
            get => _webViewUrl;
            set => this.RaiseAndSetIfChanged(ref _webViewUrl, value);
        }

        public string OrderNumber { get; set; }

        public PaymentWebViewForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.OnlinePaymentPageTitle;
            BackVisible = true;
        }

        /// <summary>
        /// Called for each address the page goes to; true when it is one of the portal's
        /// outcome addresses, which the app handles instead of the page. A payment that was opened
        /// with no order number (quick, cheque, miscellaneous) takes the outcome address's orderId.
        /// </summary>
        public bool OnNavigating(string url)
        {
            if (OrderNumber == null && Uri.TryCreate(url, UriKind.Absolute, out var uri))
                OrderNumber = HttpUtility.ParseQueryString(uri.Query)["orderId"];
            if (IsAddress(url, TextResource.PaymentSuccessApiUrl))
                ShowTaxReceipt();
            else if (IsAddress(url, TextResource.PaymentFailureApiUrl))
                HostScreen.Router.Navigate.Execute(new TransactionFailedForm { OrderNumber = OrderNumber }).Subscribe();
            else if (IsAddress(url, TextResource.PaymentCancelApiUrl))
                HostScreen.Router.Navigate.Execute(new PaymentCancelForm { OrderNumber = OrderNumber }).Subscribe();
            else
                return false;
            return true;
        }

        static bool IsAddress(string url, string route)
        {
            var address = new Uri(new Uri(AppSettings.Current.ApiUrl), route).GetLeftPart(UriPartial.Path);
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) && string.Equals(uri.GetLeftPart(UriPartial.Path), address, StringComparison.OrdinalIgnoreCase);
        }

        async void ShowTaxReceipt()
        {
            try
            {
                var receipt = await ApiHelper.GetObject<ReceiptDetailView>(string.Format(TextResource.TaxReceiptApiUrl, Uri.EscapeDataString(OrderNumber)), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                HostScreen.Router.Navigate.Execute(new TaxReceiptForm { SelectedPaymentHistory = Mapper.Map<BindableReceiptDetailView>(receipt) }).Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
    }
}
