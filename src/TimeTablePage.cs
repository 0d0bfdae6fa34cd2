/*
 * Page for a TimeTableForm that routes the hardware back button to its view model instead of
 * default navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeTablePage : ContentPageBase<pelriTia.MobileApp.Forms.TimeTableForm>
    {
        public TimeTablePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            if (this.BindingContext is pelriTia.MobileApp.Forms.ViewModelBase viewModel)
                viewModel.HandleMenuSelectionOnBack();

            // Returning true blocks default back navigation, even when the binding context isn't a
            // ViewModelBase.
            return true;
        }
    }
}
