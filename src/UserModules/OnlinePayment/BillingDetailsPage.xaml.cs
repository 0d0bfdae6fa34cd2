/*
 * Declares the billing details page for online payment, a partial page class built on
 * ContentPageBase with BillingDetailsForm as its type argument.
 */
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    public partial class BillingDetailsPage : ContentPageBase<BillingDetailsForm>
    {

        /// <summary>
        /// The constructor takes no arguments and does no work beyond InitializeComponent.
        /// </summary>
        public BillingDetailsPage()
        {
            // Builds the page in code (BillingDetailsPage.Layout.cs).
            this.InitializeComponent();

        }

      
    }
}
