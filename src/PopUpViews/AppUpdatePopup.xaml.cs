/*
 * Popup offering an app update; tapping its later button records the skip in AppSettings, then
 * removes this popup from the popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public partial class AppUpdatePopup : PopupPage
    {
        public AppUpdatePopup()
        {
            InitializeComponent();
        }


        private void LaterButton_Clicked(object sender, EventArgs e)
        {

            // The skip flag is set before the popup is removed.
            AppSettings.IsUpdateSkipped = true;
            PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
