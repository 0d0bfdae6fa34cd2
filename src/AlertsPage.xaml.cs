/*
 * Xamarin.Forms alerts page, typed to AlertsForm, whose constructor only loads its compiled XAML.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AlertsPage : ContentPageBase<AlertsForm>
	{
		public AlertsPage()
		{
			// Creates the controls declared in XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
