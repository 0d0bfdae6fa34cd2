/*
 * Code-behind for a compiled-XAML Xamarin.Forms page whose base class is typed by
 * StudentAttendanceForm.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentAttendance : ContentPageBase<StudentAttendanceForm>
	{
		public StudentAttendance()
		{
			// Builds the page's controls from its compiled XAML; they are unset until this runs.
			InitializeComponent();
		}
	}
}
