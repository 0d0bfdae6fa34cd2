/*
 * Code-behind for an event-details page that broadcasts right swipes and its own appearance as
 * MessagingCenter string messages, then drops both message subscriptions held by the empty-string
 * subscriber when it disappears.
 */
using System;
using ReactiveUI;
using Splat;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetails : ContentPageBase<EventDetailForm>
    {
        public EventDetails()
        {
            InitializeComponent();
        }

        private void SwipeGestureScrollView_SwipeRight(object sender, EventArgs e)
        {
            // Uses an empty string as sender, so every string-typed subscriber to this message
            // hears each right swipe.
            MessagingCenter.Send<string>("", "EventDetailsSwipe");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Sent again on every appearance, not only the first.
            MessagingCenter.Send<string>("", "EventDetailsSwipeSubscribe");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Unsubscribe matches the subscriber object, here the empty string, for each message
            // name.
            MessagingCenter.Unsubscribe<string>("", "EventDetailsSwipe");
            MessagingCenter.Unsubscribe<string>("", "EventDetailsSwipeSubscribe");
        }
    }
}
