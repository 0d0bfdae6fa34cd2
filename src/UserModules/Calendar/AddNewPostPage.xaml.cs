namespace pelriTia.MobileApp.Views.UserModules.Calendar;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddNewPostPage : ContentPage
{
    public AddNewPostPage(CalendarEventsViewModel vm)
    {
        InitializeComponent();
        // Bindings in the XAML resolve against the injected view model.
        BindingContext = vm;

        // InitAsync runs on each Loaded event, so re-showing the page reloads data.
        Loaded += async (s, e) => await vm.InitAsync();
    }
}
