using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class EditHtmlContentPopup : Popup
{
    public EditHtmlContentPopup()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Cancel button handler: closes the pop-up without running SaveEditorCommand.
    /// </summary>
    void MenuClosedClick(System.Object sender, System.EventArgs eventArgs)
    {
        Close();
    }
}
