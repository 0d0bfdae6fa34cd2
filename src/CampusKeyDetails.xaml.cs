/*
 * Compiled XAML page built on ContentPageBase with CampusKeyDetailsForm, whose constructor only
 * loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace pelriTia.MobileApp.Views {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class CampusKeyDetails : ContentPageBase<pelriTia.MobileApp.Forms.CampusKeyDetailsForm> {
		public CampusKeyDetails()
		{
			// Creates the controls declared in this page's XAML markup.
			this.InitializeComponent();
		}
	}
}
