/*
 * Page whose back-button press is passed to its view model's menu handler instead of causing back
 * navigation.
 */
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.BusTracking;

public partial class BusTracking : ContentPage
{
    public BusTracking()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        // With any other binding context, nothing runs, but the press is still consumed.
        if (BindingContext is ViewModelBase vm)
        {
            vm.HandleMenuSelectionOnBack();
        }

        return true;  // Prevents navigating back
    }
}
