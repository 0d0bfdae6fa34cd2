/*
 * Builds the page from its markup and hands the hardware back button to the bound view model.
 */
using Microsoft.Maui.Controls;
namespace pelriTia.MobileApp.Views.UserModules.ContactUs;
public partial class ContactUsPage : ContentPage
{
    public ContactUsPage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        (BindingContext as pelriTia.MobileApp.Forms.ViewModelBase)?.HandleMenuSelectionOnBack();
        // Returning true marks the press handled, so the page never closes itself, even without a
        // matching view model.
        return true;
    }
}
