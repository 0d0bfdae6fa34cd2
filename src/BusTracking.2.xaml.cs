using System.Reactive;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using pelriTia.Portal.ViewModels;

using Xamarin.Essentials;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusTracking : ContentPageBase<BusTrackingForm>
    {        
    }
}
