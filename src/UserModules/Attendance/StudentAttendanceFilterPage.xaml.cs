/*
 * MAUI page code-behind whose constructor only loads its XAML-declared layout.
 */
using CommunityToolkit.Maui.Behaviors;
using FFImageLoading.Maui;
using pelriTia.MobileApp.Forms;
namespace pelriTia.MobileApp.Views.UserModules.Attendance;

public partial class StudentAttendanceFilterPage : ContentPage
{
    public StudentAttendanceFilterPage()
	{

		// Named XAML elements stay null until this call creates them.
		InitializeComponent();
	}
}
