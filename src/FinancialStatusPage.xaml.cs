/*
 * Code-behind for a page bound to a FinancialStatusForm. It takes over the back button and handles
 * taps on frames inside list rows. Each tap passes the row's bound statement or history item to
 * the form to expand or collapse, then on iOS resizes the row's cell.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using pelriTia.Portal.ViewModels;
using pelriTia.Portal.ViewModels.Setup.Lookup;
using System;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinancialStatusPage : ContentPageBase<FinancialStatusForm>
    {
        protected override bool OnBackButtonPressed()
        {
            if(BindingContext is ViewModelBase bc)
            {
                bc.HandleMenuSelectionOnBack();
            }
            // Returning true consumes the press, so the page is never popped here, even when the
            // context is not a ViewModelBase.
            return true;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Frame frame = sender as Frame;
            // Expects the tapped Frame to sit directly in a StackLayout whose parent is the row's
            // ViewCell.
            StackLayout stackLayout = frame.Parent as StackLayout;

            if (stackLayout.BindingContext is BindableFinancialStatementView vm)
            {
                ((FinancialStatusForm)BindingContext).ExpandCollapseClicked(vm);
            }
            // Only on iOS is the cell asked to re-measure, so the expanded or collapsed content
            // gets a matching row height.
            if (Device.RuntimePlatform.ToLower() == "ios")
            {

                ((stackLayout.Parent as ViewCell)).ForceUpdateSize();
            }

        }

        private void HistoryTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Frame frame = sender as Frame;
            StackLayout stackLayout = frame.Parent as StackLayout;
            if (stackLayout.BindingContext is BindableFinancialStatementHistoryView vm)
            {
                ((FinancialStatusForm)BindingContext).HistoryExpandCollapseClicked(vm);
            }
            if (Device.RuntimePlatform.ToLower() == "ios")
            {

                ((stackLayout.Parent as ViewCell)).ForceUpdateSize();
            }

        }
    }
}
