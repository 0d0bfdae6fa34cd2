/*
 * A popup page that only loads the layout defined in its XAML.
 */
using Rg.Plugins.Popup.Pages;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class OtpPopup : PopupPage
{
	public OtpPopup()
	{
		InitializeComponent();
	}
}
