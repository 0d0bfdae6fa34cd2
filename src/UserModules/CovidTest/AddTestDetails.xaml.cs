namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class AddTestDetails : ContentPage
{
	public AddTestDetails()
	{
		// Loads the XAML layout; named elements stay null until this runs.
		InitializeComponent();
	}
}
