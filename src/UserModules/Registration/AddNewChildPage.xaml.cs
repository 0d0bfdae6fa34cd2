/*
 * Code-behind for a compiled-XAML page built on ContentPageBase typed with AddNewChildForm; it
 * only loads its markup.
 */
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewChildPage : ContentPageBase<AddNewChildForm>
    {
        public AddNewChildPage()
        {
            // Builds the XAML-declared controls, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
