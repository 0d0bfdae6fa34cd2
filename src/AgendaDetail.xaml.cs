/*
 * Xamarin.Forms page for an AgendaDetailForm that passes a right swipe on its scroll view to other
 * code through MessagingCenter string messages, sent when the page appears and dropped when it
 * disappears.
 */
using System;

using Akavache;

using AutoMapper;

using pelriTia.Portal.ViewModels;

using ReactiveUI;
using ReactiveUI.XamForms;

using Xamarin.Forms;

using System.Reactive.Linq;
using System.Xml.Serialization;

using System.Reactive.Concurrency;

using pelriTia.MobileApp.Forms;


using Newtonsoft.Json;
using pelriTia.MobileApp.Helpers;

using System.Reactive.Subjects;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.PlatformConfiguration;

namespace pelriTia.MobileApp.Views
{
    public partial class AgendaDetail : ContentPageBase<AgendaDetailForm>
    {
        public AgendaDetail()
        {
            InitializeComponent();
        }

        private void SwipeGestureScrollView_SwipeRight(object sender, EventArgs e)
        {
            // The empty string is the sender; only subscribers registered with Subscribe<string>
            // under this exact name receive it.
            MessagingCenter.Send<string>("", "ScrollViewRightSwipeAgenda");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Signals that the page is visible, so listeners can subscribe to swipe messages.
            MessagingCenter.Send<string>("", "ScrollViewRightSwipeAgendaSubscribe");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Removes subscriptions held by the "" subscriber so messages stop arriving once the
            // page is gone.
            MessagingCenter.Unsubscribe<string>("", "ScrollViewRightSwipeAgenda");
            MessagingCenter.Unsubscribe<string>("", "ScrollViewRightSwipeAgendaSubscribe");

        }
    }
}
