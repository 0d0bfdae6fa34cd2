using pelriTia.MobileApp.Forms;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
    {
        /// <summary>
        /// Page binds to TeacherAppointmentForm through ContentPageBase; layout and tabs come from
        /// compiled XAML.
        /// </summary>
        public TeacherAppointment()
        {
            // Must run first so XAML-declared controls exist before any bindings touch them.
            InitializeComponent();
        }
    }
}
