using System.Reactive;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using pelriTia.Portal.ViewModels;

using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class BusTracking : ContentPageBase<BusTrackingForm>
    {        
    }
}
