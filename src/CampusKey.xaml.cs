/*
 * Code-behind for a page that passes the back button press to its view model's menu-selection
 * handling instead of navigating back.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampusKey : ContentPageBase<CampusKeyForm>
    {
        protected override bool OnBackButtonPressed()
        {
            var vm = this.BindingContext as ViewModelBase;
            if (vm != null)
                vm.HandleMenuSelectionOnBack();

            // Returning true marks the press as handled, so the page stays even when the binding
            // context is not a ViewModelBase.
            return true;
        }
    }
}
