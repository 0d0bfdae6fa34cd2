/*
 * Xamarin.Forms page code-behind; its constructor only builds the controls declared in XAML.
 */
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class TestDetailsFilterPage : ContentPage
{
	public TestDetailsFilterPage()
	{
		InitializeComponent();
	}
}
