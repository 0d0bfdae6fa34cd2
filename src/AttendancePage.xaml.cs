using Akavache.Deflate;
using pelriTia.MobileApp.CommonUtilities.CustomComponents;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.TimeSheet;
using Newtonsoft.Json;
using System.Reactive.Linq;
using TEditor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static pelriTia.MobileApp.CommonUtilities.EnumVariables;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendancePage : ContentPageBase<AttendanceForm>
    {
        public AttendancePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // If BindingContext is not a ViewModelBase, the cast yields null and nothing happens
            // on back.
            ViewModelBase viewModel = (this.BindingContext as ViewModelBase);
            viewModel?.HandleMenuSelectionOnBack();
            // Returning true consumes the back press, so the page is never popped by the platform;
            // navigation only happens through the view model's menu handling.
            return true;
        }
    }
}
