using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool;

public partial class HistoryDetailsPage : ContentPage
{
    public HistoryDetailsPage()
    {
        // Bindings stay empty until a BindingContext is assigned; none is set here.
        InitializeComponent();
    }
}
