/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled and loaded when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherListInfoPopup : ContentPage
    {
        public TeacherListInfoPopup()
        {
            // Builds the page's controls from its XAML, so named elements stay unset until this
            // runs.
            InitializeComponent();
        }
    }
}
