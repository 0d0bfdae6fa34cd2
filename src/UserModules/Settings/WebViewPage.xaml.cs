/*
 * Page that handles the back button by passing it to its view model and never popping itself.
 */
namespace pelriTia.MobileApp.Views.UserModules.Settings;
using pelriTia.MobileApp.Forms;

public partial class WebViewPage : ContentPage
{
	public WebViewPage()
	{
		
		InitializeComponent();

		

	}
	protected override bool OnBackButtonPressed()
	{
		if (BindingContext is ViewModelBase vm)
		{
			vm.HandleMenuSelectionOnBack();
		}
		// Returning true consumes the press, even when the binding context isn't a ViewModelBase.
		return true;
	}
}
