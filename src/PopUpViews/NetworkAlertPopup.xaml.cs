using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class NetworkAlertPopup : Popup
{
    public NetworkAlertPopup()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Name must match the Clicked handler set in the XAML.
    /// </summary>
    void OKButton_Clicked(object sender, EventArgs e)
    {
        Close();
    }
}
