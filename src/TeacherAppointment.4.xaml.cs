using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.ViewModels;

using DLToolkit.Forms.Controls;

using Plugin.Media;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
	{
	}
}
