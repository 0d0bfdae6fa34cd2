using pelriTia.Portal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Portal = pelriTia.MobileApp.Forms.UserModules.NotificationCenter;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
    public partial class NotificationCenterDetails : ContentPageBase<Portal.NotificationCenterDetailsForm>
    {
    }
}
