using pelriTia.MobileApp.Forms.UserModules.DigitalPass;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.DigitalPass
{
    /// <summary>The digital pass page: the common header with the form's page title.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalPassPage : ContentPageBase<DigitalPassForm>
    {
        public DigitalPassPage()
        {
            InitializeComponent();
        }
    }
}
