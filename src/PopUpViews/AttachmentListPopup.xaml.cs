using CommunityToolkit.Maui.Views;
using pelriTia.MobileApp.Behaviours;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.PopUpViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AttachmentListPopup : Popup
{
    public AttachmentListPopup()
    {
        InitializeComponent();
    }
    /// <summary>
    /// The only way to close this popup, because the XAML turns off dismissing it by tapping
    /// outside.
    /// </summary>
    void MenuClosedClick(object sender, TappedEventArgs e)
    {
        this.Close();
    }
}
