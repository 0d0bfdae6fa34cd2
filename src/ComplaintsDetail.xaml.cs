/*
 * Xamarin.Forms page whose constructor only loads its XAML layout, with ComplaintsDetailForm as
 * the base class's type argument.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	public partial class ComplaintsDetail : ContentPageBase<ComplaintsDetailForm>
	{
		public ComplaintsDetail()
		{
			// Builds the controls declared in XAML; they can't be used before this runs.
			InitializeComponent();
		}
	}
}
