/*
 * Detail page whose layout is defined in XAML compiled at build time, built on ContentPageBase for
 * BusTrackingDetailForm.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusTrackingDetailPage : ContentPageBase<BusTrackingDetailForm>
    {
        public BusTrackingDetailPage()
        {
            // Builds the controls declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
