/*
 * Page that loads its compiled XAML and hands hardware back presses to the bound view model's menu
 * handling.
 */
using pelriTia.Portal.ViewModels;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.DailyMarks;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DailyMarksPage : ContentPage
{
	public DailyMarksPage()
	{
		InitializeComponent();
	}

	protected override bool OnBackButtonPressed()
	{
		var viewModel = BindingContext as ViewModelBase;
		if (viewModel != null)
		{
			viewModel.HandleMenuSelectionOnBack();
		}
		// Returning true always consumes the press, even when no view model is bound.
		return true;
	}
}
