using pelriTia.MobileApp.Forms;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
    {
    }
}
