/*
 * Xamarin.Forms page built from compiled XAML, deriving from ContentPageBase with
 * TransactionFailedForm as its type argument.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionFailedPage : ContentPageBase<TransactionFailedForm>
    {
        public TransactionFailedPage()
        {
            // Loads the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
