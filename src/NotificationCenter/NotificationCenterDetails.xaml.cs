/*
 * Page whose right swipe on its list broadcasts a named MessagingCenter message, and which drops
 * that message's subscription when it disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using FFImageLoading;
using FFImageLoading.Forms;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class NotificationCenterDetails : ContentPageBase<pelriTia.MobileApp.Forms.UserModules.NotificationCenter.NotificationCenterDetailsForm>
  {
    public NotificationCenterDetails()
    {
      InitializeComponent();
    }
    private void SwipeGestureListview_SwipeRight(object sender, EventArgs e)
    {
      // Subscribers registered for this message name with a string sender type receive it.
      MessagingCenter.Send<string>("", "ListViewRightSwipeNotificationCenterDetails");
    }
    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      // Removes the subscription tied to this subscriber object and message name, so swipes stop
      // being handled after the page leaves.
      MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeNotificationCenterDetails");
    }
  }
}
