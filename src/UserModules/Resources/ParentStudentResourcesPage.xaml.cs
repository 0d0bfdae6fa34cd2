/*
 * Shows parent and student resources; while visible, it passes its list view to
 * ForceNativeTableUpdate on each "ExpandCollapse" string message, from any sender since the source
 * filter is null, and it hands back presses to the view model.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources;

public partial class ParentStudentResourcesPage : ContentPageBase<ParentStudentResourcesForm>
{
	public ParentStudentResourcesPage()
	{
		this.InitializeComponent();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		MessagingCenter.Subscribe<string>(this, "ExpandCollapse", (arg) =>
		{
			this.ForceNativeTableUpdate(this.listView);
		}, null);
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		// Pairs with the subscription in OnAppearing, so the hidden page stops handling these
		// messages.
		MessagingCenter.Unsubscribe<string>(this, "ExpandCollapse");
	}

	public void ForceNativeTableUpdate(ListView listView)
	{
	}

	protected override bool OnBackButtonPressed()
	{
		if (this.BindingContext is ViewModelBase vm)
		{
			vm.HandleMenuSelectionOnBack();
		}
		// Returning true consumes the press, so the platform does not pop the page itself.
		return true;
	}
}
