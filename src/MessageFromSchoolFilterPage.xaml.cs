/*
 * Page code-behind built on a base page typed by MessageFromSchoolFilterForm, with its layout
 * defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    using pelriTia.MobileApp.Forms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchoolFilterPage : ContentPageBase<MessageFromSchoolFilterForm>
    {

        public MessageFromSchoolFilterPage()
        {
            // Loads the XAML layout; named controls stay null until this runs.
            InitializeComponent ();
        }
    }
}
