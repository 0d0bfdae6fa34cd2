#nullable disable
namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class TermsAndConditionsPopupPage : 
    global::CommunityToolkit.Maui.Views.Popup
{
    public TermsAndConditionsPopupPage()
    {
        // Sets no BindingContext, so the bindings stay empty until one is assigned.
        InitializeComponent();
    }
}
