/*
 * Notification center page that refreshes its grouped list's native table when an "ExpandCollapse"
 * message arrives while it is shown, and broadcasts a message when the list is swiped right.
 */
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.NotificationCenter
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationCenterPage : ContentPageBase<NotificationCenterForm>
    {
        public NotificationCenterPage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A null source accepts the message from any sender; subscribing here and
            // unsubscribing in OnDisappearing limits refreshes to while the page is visible.
            MessagingCenter.Subscribe<string>(this, "ExpandCollapse", new Action<string>((arg) =>
            {
                this.beamGroupedgendaList.ForceNativeTableUpdate();
            }), null);
        }
        private void SwipeGestureListview_SwipeRight(object sender, EventArgs e)
        {
            MessagingCenter.Send("", "ListViewRightSwipeNotificationCenter");
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeNotificationCenter");
            MessagingCenter.Unsubscribe<string>(this, "ExpandCollapse");
        }
    }
}
