/*
 * Code-behind for a XAML page typed to PushNotificationListForm, whose only logic is loading its
 * markup.
 */
using pelriTia.MobileApp.Forms;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class PushNotificationsPanel : ContentPageBase<PushNotificationListForm>
    {
        public PushNotificationsPanel()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
