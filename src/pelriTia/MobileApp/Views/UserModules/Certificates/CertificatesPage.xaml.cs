using pelriTia.MobileApp.Forms.UserModules.Certificates;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Certificates
{
    /// <summary>The certificates page: the common header with the form's page title.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificatesPage : ContentPageBase<CertificatesForm>
    {
        public CertificatesPage()
        {
            InitializeComponent();
        }
    }
}
