using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    /// <summary>A teacher's new resource: the common header, its fields, attachment and save.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewResourcePage : ContentPageBase<AddNewResourcesForm>
    {
        public AddNewResourcePage()
        {
            InitializeComponent();
        }
    }
}
