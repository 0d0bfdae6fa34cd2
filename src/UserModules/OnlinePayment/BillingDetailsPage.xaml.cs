using pelriTia.MobileApp.Services;
using pelriTia.Portal.ViewModels;
using pelriTia.Portal.ViewModels.Academic;
using pelriTia.Portal.ViewModels.OnlinePayment;
using pelriTia.Portal.ViewModels.User;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    public partial class BillingDetailsPage : ContentPage
    {

        public BillingDetailsPage()
        {
            // Builds the page from BillingDetailsPage.xaml; anything declared there exists only
            // after this call.
            this.InitializeComponent();

        }

      
    }
}
