/*
 * Page code-behind that only loads its compiled XAML and gives AppointmentCommentForm to
 * ContentPageBase as its form type.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointmentComment : ContentPageBase<AppointmentCommentForm>
    {
        public AppointmentComment()
        {
            // Builds the controls declared in the XAML; none of them exist before this call.
            InitializeComponent();
        }
    }
}
