using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RaiseComplaints : ContentPageBase<Forms.RaiseComplaintsForm>
    {
        /// <summary>
        /// Code-behind only loads the XAML; page behavior lives in RaiseComplaintsForm bindings.
        /// </summary>
        public RaiseComplaints()
        {
            InitializeComponent();
        }

        /// <summary>The page's Form, whose commands the attachment rows use.</summary>
        public Forms.RaiseComplaintsForm FormParent => ViewModel;

    }



}
