/*
 * A popup page whose close handler removes this same instance from the shared popup navigation
 * stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class RegistrationInstructionPopup : PopupPage
{
	public RegistrationInstructionPopup()
	{
		// Builds the XAML-declared layout, so it must run before any named element is touched.
		InitializeComponent();
	}

    private void MenuClosedClick(object sender, EventArgs eventArgs)
    {
        PopupNavigation.Instance.RemovePageAsync(this);
    }
}
