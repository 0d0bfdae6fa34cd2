/*
 * Code-behind for a XAML page where a right swipe opens a side menu popup and the back button goes
 * to the bound view model.
 */
using System;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Views.PopUpViews;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPageBase<WebViewForm>
    {
        public WebViewPage()
        {
            InitializeComponent();

        }

        private async void GestureScrollView_SwipeRight(object sender, EventArgs e)
        {

            // The menu gets a new view model built with null, not this page's binding context.
            await PopupNavigation.Instance.PushAsync(new SideMenuPanel(new ViewModelBase(null)), true);

        }

        protected override bool OnBackButtonPressed()
        {
            ViewModelBase context = BindingContext as ViewModelBase;
            if (context is not null)
            {
                context.HandleMenuSelectionOnBack();
            }
            // Returning true marks the press as handled, so the page is never popped, even when no
            // view model is bound.
            return true;
               
        }

    }
}
