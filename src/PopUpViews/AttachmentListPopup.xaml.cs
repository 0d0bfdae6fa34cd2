/*
 * Popup page built from compiled XAML that closes itself when its close handler runs.
 */
using System;
using pelriTia.MobileApp.Behaviours;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AttachmentListPopup : PopupPage
{
    public AttachmentListPopup()
    {
        // Creates the XAML-defined controls.
        InitializeComponent();
    }
    void MenuClosedClick(object sender, EventArgs e)
    {
        // The removal is not awaited, so the handler returns before the popup finishes closing.
        PopupNavigation.Instance.RemovePageAsync(this);
    }
}
