/*
 * Code-behind for a compiled XAML page that intercepts the back button and passes it to its view
 * model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using ReactiveUI.XamForms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.CustomRenderers;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConductPage : ContentPageBase<ConductForm>
	{

		public ConductPage()
		{
			InitializeComponent();
		}

		protected override bool OnBackButtonPressed()
		{
			if (BindingContext is ViewModelBase viewModelBase)
			{
				viewModelBase.HandleMenuSelectionOnBack();
			}
			// Returning true tells Xamarin.Forms the press is handled, so the page is never
			// popped, even when the binding context is not a ViewModelBase.
			return true;
		}
    }
}
