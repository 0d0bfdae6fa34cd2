/*
 * Sends a hardware back press on this page to the bound view model instead of the default
 * navigation.
 */
using pelriTia.MobileApp.Forms;
using Newtonsoft.Json;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendancePage : ContentPageBase<AttendanceForm>
    {
        protected override bool OnBackButtonPressed()
        {
            ViewModelBase viewModel = (this.BindingContext as ViewModelBase);
            viewModel?.HandleMenuSelectionOnBack();
            // Returning true consumes the press, even when no ViewModelBase is bound.
            return true;
        }
    }
}
