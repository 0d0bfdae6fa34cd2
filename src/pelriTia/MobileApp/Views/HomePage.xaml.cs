/*
 * The home page for a HomeForm, built from its compiled XAML, which handles the hardware back
 * button itself.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPageBase<HomeForm>
    {
        public HomePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is ViewModelBase baseViewModel)
                baseViewModel.HandleMenuSelectionOnBack();
            // Returning true marks the press handled, so the platform's own back navigation never
            // runs, even without a ViewModelBase context.
            return true;
        }
    }
}
