/*
 * Code-behind for a page typed to ChangePasswordForm through its generic base; the constructor
 * only loads the compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;

namespace pelriTia.MobileApp.Views.UserModules {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPageBase<ChangePasswordForm> {

        public ChangePasswordPage() {
            // Builds the controls declared in the XAML, so it must run before any code touches
            // them.
            InitializeComponent();


        }

    }

}
