/*
 * Code-behind for an events list page: swipes and appearing are relayed as MessagingCenter
 * messages, row taps toggle expansion through the view model, and the back button is handed to the
 * view model.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class Events: ContentPageBase<EventForm>
    {
        public Events()
        {
            InitializeComponent();
        }

        private void SwipeGestureListview_SwipeRight(object sender, EventArgs e)
        {
            MessagingCenter.Send("", "ListViewRightSwipeEvents");
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var selectedCell = sender as StackLayout;
            var eventItem = selectedCell.BindingContext as BindableCalendarView;

            if (eventItem != null)
            {
                ViewModel.ExpandCollapseClicked(eventItem);
            }
            // Only on iOS is the row's cell re-measured, so the expanded or collapsed row takes
            // its new height.
            if (Device.RuntimePlatform.ToLower() == "ios")
            {
                (selectedCell.Parent as ViewCell).ForceUpdateSize();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send("", "ListViewRightSwipeEventsSu");

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the page drops both subscriptions, so their handlers stop firing while it is
            // hidden.
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeEvents");
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeEventsSu");

        }

        protected override bool OnBackButtonPressed()
        {
            var viewModel = BindingContext as ViewModelBase;

            if (viewModel != null)
            {
                viewModel.HandleMenuSelectionOnBack();
            }

            // Returning true consumes the press, so default back navigation never runs, even
            // without a view model.
            return true;
        }
    }
}
