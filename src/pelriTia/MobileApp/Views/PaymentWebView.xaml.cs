using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentWebView : ContentPageBase<PaymentWebViewForm>
    {
        public PaymentWebView()
        {
            InitializeComponent();
        }

        /// <summary>The portal's outcome addresses are the app's to handle, not the page's.</summary>
        private void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            e.Cancel = ((PaymentWebViewForm)BindingContext).OnNavigating(e.Url);
        }
    }
}
