/*
 * Shows a popup page whose compiled XAML bindings resolve against the MedicalForm passed to its
 * constructor.
 */
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Medical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalFilterPage : PopupPage
    {
        public MedicalFilterPage(MedicalForm medicalForm)
        {
            InitializeComponent();
            // Set after InitializeComponent so the loaded controls exist; a null form leaves the
            // bindings without a source.
            BindingContext = medicalForm;
        }
    }
}
