/*
 * The view that the registration step pages take as their whole content, laid out in compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationStepView : ContentView
    {
        public RegistrationStepView()
        {
            InitializeComponent();
        }
    }
}
