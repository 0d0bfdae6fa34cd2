/*
 * Code-behind for a page whose constructor only loads its XAML-declared layout.
 */
namespace pelriTia.MobileApp.Views.UserModules.NotificationCenter;

public partial class NotificationCenterPage : ContentPage
{
    public NotificationCenterPage()
    {
        // Must run before any named XAML element is accessed.
        InitializeComponent();
    }
}
