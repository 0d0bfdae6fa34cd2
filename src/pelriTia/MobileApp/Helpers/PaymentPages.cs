using System;
using System.Threading.Tasks;
using pelriTia.MobileApp.Forms;
using ReactiveUI;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>What the quick, cheque-replacement and miscellaneous payments share.</summary>
    public static class PaymentPages
    {
        /// <summary>Has the portal start the payment at payApiUrl and opens the payment page at the address it answers.</summary>
        public static async Task Pay(string payApiUrl, IScreen hostScreen, string pageTitle)
        {
            try
            {
                var paymentPageUrl = await ApiHelper.PostRequest<string>(payApiUrl, AppSettings.Current.ApiUrl);
                var screen = new PaymentWebViewForm { WebViewUrl = new Uri(new Uri(AppSettings.Current.ApiUrl), paymentPageUrl).ToString() };
                hostScreen.Router.Navigate.Execute(screen).Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, pageTitle);
            }
        }

        /// <summary>Downloads a file that the portal keeps (a receipt, a proforma invoice) and opens it.</summary>
        public static async Task Download(string path, string pageTitle)
        {
            try
            {
                var filePath = await HelperMethods.DownloadAndReturnFilePath(new Uri(new Uri(AppSettings.Current.ApiUrl), path).ToString());
                await HelperMethods.OpenFileForPreview(filePath);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, pageTitle);
            }
        }
    }
}
