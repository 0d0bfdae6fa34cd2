/*
 * Shows a family appointment detail page and passes right swipes on its scroll view to other code
 * through MessagingCenter, using an empty string as the sender. It announces itself on appearing
 * and drops both message subscriptions on disappearing.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyAppointmentDetail : ContentPageBase<FamilyAppointmentDetailForm>
    {
        public FamilyAppointmentDetail()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Sent each time the page appears, so listeners can register for the swipe message.
            MessagingCenter.Send(string.Empty, "ScrollViewRightSwipeFamilyAppointmentDetailsSubscribe");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removes subscriptions made with the empty-string subscriber under both names, so
            // handlers stop firing once the page is gone.
            MessagingCenter.Unsubscribe<string>(string.Empty, "ScrollViewRightSwipeFamilyAppointmentDetail");
            MessagingCenter.Unsubscribe<string>(string.Empty, "ScrollViewRightSwipeFamilyAppointmentDetailsSubscribe");
        }

        private void SwipeGestureScrollView_SwipeRight(object sender, System.EventArgs e)
        {
            // The swipe is not handled here; it is only announced to subscribers.
            MessagingCenter.Send(string.Empty, "ScrollViewRightSwipeFamilyAppointmentDetail");
        }
    }
}
