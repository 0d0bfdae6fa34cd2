using pelriTia.MobileApp.Forms.UserModules.Conduct;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Conduct
{
    /// <summary>The conduct search page: the common header, over what its form holds.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConductSearchPage : ContentPageBase<ConductSearchForm>
    {
        public ConductSearchPage()
        {
            InitializeComponent();
        }
    }
}
