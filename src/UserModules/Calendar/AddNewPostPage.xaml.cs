using pelriTia.MobileApp.Forms.UserModules.Calendar;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddNewPostPage : ContentPageBase<AddNewPostForm>
{
    public AddNewPostPage() : this(null)
    {
    }

    public AddNewPostPage(AddNewPostForm vm)
    {
        InitializeComponent();
        // Bindings in the XAML resolve against the injected view model (the router's, when none
        // is given).
        BindingContext = vm;

        // InitAsync runs each time the page appears, so re-showing the page reloads data.
        Appearing += async (s, e) => await ViewModel.InitAsync();
    }
}
