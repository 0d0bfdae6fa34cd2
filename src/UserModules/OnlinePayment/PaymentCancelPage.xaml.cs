/*
 * Xamarin.Forms page with compiled XAML, built on ContentPageBase with PaymentCancelForm as its
 * type argument.
 */
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentCancelPage : ContentPageBase<PaymentCancelForm>
    {
        public PaymentCancelPage()
        {
            // Builds the controls declared in the page's XAML, so they exist before anything uses
            // them.
            InitializeComponent();
        }
    }
}
