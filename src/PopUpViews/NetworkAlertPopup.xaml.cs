/*
 * Shows a popup page that closes itself when its OK button is clicked.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class NetworkAlertPopup : PopupPage
{
    public NetworkAlertPopup()
    {
        InitializeComponent();
    }

    void OKButton_Clicked(object sender, EventArgs e)
    {
        // Removes this particular instance from the shared popup stack, leaving any other open
        // popups in place.
        PopupNavigation.Instance.RemovePageAsync(this);
    }
}
