using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using FFImageLoading.Forms;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationCenterPage : ContentPageBase<NotificationCenterForm>
    {
        
    }
}
