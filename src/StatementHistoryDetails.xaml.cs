/*
 * Code-behind for a compiled XAML page whose base class ties it to a StatementHistoryDetailsForm
 * view model.
 */
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatementHistoryDetails : ContentPageBase<pelriTia.MobileApp.Forms.StatementHistoryDetailsForm>
    {
        public StatementHistoryDetails()
        {
            // Controls declared in the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
