namespace pelriTia.MobileApp.Views.PopUpViews;

using System;
using System.Linq;
using pelriTia.MobileApp.Forms;

/// <summary>
/// Online Payment Terms And Conditions Popup
/// </summary>
public partial class OnlinePaymentTermsandConditionsPopup
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OnlinePaymentTermsandConditionsPopup"/> class.
    /// </summary>
    public OnlinePaymentTermsandConditionsPopup()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Cancel's handler; background taps are set not to close this popup.
    /// </summary>
    private async void MenuClosedClick(object sender, EventArgs eventArgs)
    {
        // With no popup on the stack, Cancel does nothing instead of popping.
        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
