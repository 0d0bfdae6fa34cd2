/*
 * Page code-behind whose only work is loading its XAML-declared layout at construction.
 */
using pelriTia.MobileApp.Forms.UserModules.CovidTest;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class AddTestDetails : ContentPageBase<AddTestDetailsForm>
{
	public AddTestDetails()
	{
		// Generated call that builds the controls declared in the markup.
		InitializeComponent();
	}
}
