/*
 * A popup page built from its compiled XAML that removes itself from the shared popup stack when
 * its close handler runs.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditDailyLimitPopup : PopupPage
{
    public EditDailyLimitPopup()
	{
        InitializeComponent();

    }


    void MenuClosedClick(object sender, EventArgs eventArgs)
    {
        // The removal task is not awaited, so this handler returns before the popup has finished
        // closing.
        PopupNavigation.Instance.RemovePageAsync(this);
    }

}
