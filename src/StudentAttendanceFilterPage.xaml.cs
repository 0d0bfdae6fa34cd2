/*
 * Defines a Xamarin.Forms page built from compiled XAML, on a base page typed with
 * StudentAttendanceFilterForm.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAttendanceFilterPage : ContentPageBase<StudentAttendanceFilterForm>
    {
        public StudentAttendanceFilterPage()
        {
            // Loads the page's XAML-declared controls; without this call the page shows no
            // content.
            InitializeComponent();
        }
    }
}
