/*
 * Popup page whose XAML bindings display and edit the conduct form supplied by the caller.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConductFilterPage : Rg.Plugins.Popup.Pages.PopupPage
    {

        public ConductFilterPage(pelriTia.MobileApp.Forms.ConductForm conductForm)
        {
            InitializeComponent();

            // Child controls inherit this context, so bindings without their own source resolve
            // against the caller's form instance.
            BindingContext = conductForm;
        }
    }
}
