/*
 * Hosts the data collection form, keeps App.IsDataCollectionOn true only while the page is shown,
 * and intercepts the back button so it never pops the page itself.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace pelriTia.MobileApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
{
	public DataCollectionPage ()
	{
		InitializeComponent();
		(Application.Current.MainPage as NavigationPage).BarBackgroundColor = Color.White;
	}

	protected override bool OnBackButtonPressed()
	{
		// Returning true consumes the back press, so the page stays open while collection is
		// mandatory.
		if (App.IsMandateDataCollection)
			return true;
		// Otherwise the view model decides where back leads, and the press is still consumed.
		if (BindingContext is ViewModelBase viewModelbase)
			viewModelbase.HandleMenuSelectionOnBack();
		return true;
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		App.IsDataCollectionOn = false;
	}
	protected override void OnAppearing()
	{
		base.OnAppearing();
		App.IsDataCollectionOn= true;
	}
}
