using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using pelriTia.MobileApp.Forms;
using Plugin.Media;

namespace pelriTia.MobileApp.Views
{
	public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
	{
	}
}
