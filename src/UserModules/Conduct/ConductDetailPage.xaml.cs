/*
 * Code-behind for a MAUI page with no logic beyond building its XAML layout.
 */
using Microsoft.Maui.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Behaviours;
using FFImageLoading.Maui;
namespace pelriTia.MobileApp.Views.UserModules.Conduct;

public partial class ConductDetailPage : ContentPage
{
	public ConductDetailPage()
	{
		// Creates the XAML-declared controls; named elements stay null until this call runs.
		InitializeComponent();
	}
}
