namespace pelriTia.MobileApp.Views.UserModules.Registration;

public partial class UpdateFamilyDetailsPage : ContentPage
{
    public UpdateFamilyDetailsPage()
    {
        // Loads the XAML; Update buttons and the swipe bind to BindingContext commands.
        InitializeComponent();
    }
}
