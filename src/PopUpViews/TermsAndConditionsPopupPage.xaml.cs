/*
 * Popup page built on Rg.Plugins.Popup whose only code loads its XAML-defined layout.
 */
#nullable disable
namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class TermsAndConditionsPopupPage : 
    global::Rg.Plugins.Popup.Pages.PopupPage
{
    public TermsAndConditionsPopupPage()
    {
        InitializeComponent();
    }
}
