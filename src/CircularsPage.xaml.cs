/*
 * Code-behind for a compiled XAML page built on ContentPageBase with Forms.CircularsForm.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularsPage : ContentPageBase<Forms.CircularsForm>
    {
        public CircularsPage()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }
}
