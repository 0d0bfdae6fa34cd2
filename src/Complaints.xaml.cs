/*
 * Code-behind for a complaints page that hands the hardware back button to its bound view model
 * instead of default navigation.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using ReactiveUI.XamForms;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Complaints : ContentPageBase<ComplaintsForm>
    {
        public Complaints()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var viewModelBase = BindingContext as ViewModelBase;
            if (viewModelBase != null)
                viewModelBase.HandleMenuSelectionOnBack();
            // Returning true consumes the press even when no view model is bound, so the page
            // itself never pops here.
            return true;
        }

    }
}
