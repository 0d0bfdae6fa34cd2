/*
 * Passes page events to other code as Xamarin.Forms MessagingCenter messages with string senders.
 * Appearing sends a subscribe message, a right swipe sends a swipe message, and disappearing
 * unsubscribes both message names.
 */
using System;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Behaviours;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetail : ContentPageBase<NewsDetailForm>
    {
        public NewsDetail()
        {
            InitializeComponent();
        }
        void Details_SwipeRight(System.Object sender, System.EventArgs e)
        {
            // Carries no data. Any subscriber registered for string senders under this name
            // receives it.
            MessagingCenter.Send("", "ListViewRightSwipeNewsDetails");
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send("", "ListViewRightSwipeNewsDetailsSubscribe");
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Both unsubscribe calls use the same empty-string subscriber, so they remove only
            // subscriptions registered under that subscriber.
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeNewsDetails");
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeNewsDetailsSubscribe");
        }
    }
}
