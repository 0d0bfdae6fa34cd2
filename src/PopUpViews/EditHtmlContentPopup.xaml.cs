/*
 * A popup page that builds its controls from the paired XAML and closes itself when the menu close
 * handler runs.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class EditHtmlContentPopup : PopupPage
{
    public EditHtmlContentPopup()
    {
        InitializeComponent();
    }
    void MenuClosedClick(System.Object sender, System.EventArgs eventArgs)
    {
        PopupNavigation.Instance.RemovePageAsync(this);
    }
}
