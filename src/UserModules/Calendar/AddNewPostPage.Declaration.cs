namespace pelriTia.MobileApp.Views.UserModules.Calendar;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddNewPostPage : ContentPage
{
}
