/*
 * Page code-behind whose constructor only builds its XAML-declared layout.
 */
namespace pelriTia.MobileApp.Views.UserModules.Appointment;

public partial class AppointmentComment : ContentPage
{
	public AppointmentComment()
	{
		// Elements named in the XAML exist only after this call.
		InitializeComponent();
	}
}
