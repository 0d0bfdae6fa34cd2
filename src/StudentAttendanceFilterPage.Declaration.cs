using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels.Attendance;
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAttendanceFilterPage : ContentPageBase<StudentAttendanceFilterForm>
    {
    }
}
