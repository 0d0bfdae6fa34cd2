using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

/// <summary>
/// Confirm Payment page.
/// </summary>
public partial class ConfirmPaymentPage : ContentPageBase<ConfirmPaymentForm>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfirmPaymentPage"/> class.
    /// </summary>
    public ConfirmPaymentPage()
	{
		// Loads the XAML; its bindings stay empty until a BindingContext is assigned.
		this.InitializeComponent();
	}
}
