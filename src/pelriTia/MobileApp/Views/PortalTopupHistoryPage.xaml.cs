/*
 * The top-up history page for a TopupHistoryForm, with all its layout in compiled XAML.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortalTopupHistoryPage : ContentPageBase<TopupHistoryForm>
    {
        public PortalTopupHistoryPage()
        {
            InitializeComponent();
        }
    }
}
