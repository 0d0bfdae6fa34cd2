/*
 * Code-behind page typed with UpdateFamilyDetailsForm through ContentPageBase; it only loads its
 * XAML layout.
 */
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Registration;

public partial class UpdateFamilyDetailsPage : ContentPageBase<UpdateFamilyDetailsForm>
{
    public UpdateFamilyDetailsPage()
    {
        // Builds the controls declared in this page's paired XAML file.
        InitializeComponent();
    }
}
