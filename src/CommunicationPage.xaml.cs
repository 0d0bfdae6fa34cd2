/*
 * Communication page whose back button press goes to the view model's menu handling instead of
 * default navigation.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views {

	public partial class CommunicationPage : ContentPageBase<CommunicationForm> {

		public CommunicationPage() {
			this.InitializeComponent();
		}

		protected override bool OnBackButtonPressed() {
			(BindingContext as ViewModelBase)?.HandleMenuSelectionOnBack();
			// Returning true consumes the press even when BindingContext is not a ViewModelBase,
			// so default back navigation never runs.
			return true;
		}
	}
}
