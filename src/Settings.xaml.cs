/*
 * Settings page that loads its compiled XAML and hands hardware back presses to the bound view
 * model's menu handling.
 */
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPageBase<SettingsForm>
    {
        public Settings()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var model = this.BindingContext as ViewModelBase;

            if (model != null)
            {
                model.HandleMenuSelectionOnBack();
            }

            // Returning true consumes the back press, so default navigation never runs, even when
            // the binding context isn't a ViewModelBase.
            return true;
        }
    }
}
