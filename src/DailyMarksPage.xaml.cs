/*
 * Code-behind for a daily marks page that relays swipes and page lifecycle through MessagingCenter
 * string messages, and hands the hardware back button to the bound view model.
 */
using pelriTia.MobileApp.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyMarksPage : ContentPageBase<DailyMarksForm>
    {
        void SwipeGestureListview_SwipeRight(System.Object sender, System.EventArgs e)
        {
            // Only reaches handlers subscribed to this message name; the page itself handles
            // nothing.
            MessagingCenter.Send("", "ListViewRightSwipeDailyMarks");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Sent on every appearance because OnDisappearing unsubscribes both message names.
            MessagingCenter.Send("", "ListViewRightSwipeDailyMarksSubscribe");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeDailyMarks");
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeDailyMarksSubscribe");
        }

        protected override bool OnBackButtonPressed()
        {
            var viewModel = BindingContext as ViewModelBase;
            if (viewModel != null)
            {
                viewModel.HandleMenuSelectionOnBack();
            }
            // Returning true consumes the back press even when BindingContext is not a
            // ViewModelBase, so default back navigation never runs.
            return true;
        }
    }
}
