using CommunityToolkit.Maui.Views;
using pelriTia.Common.Framework.ViewModels.GenericItem;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Views;

namespace pelriTia.MobileApp.Views.PopUpViews;

public partial class OtpPopup : Popup
{
	public OtpPopup()
	{
		// Bindings work only once the caller sets BindingContext; none is set here.
		InitializeComponent();
	}
}
