/*
 * Code-behind for a MAUI content page whose layout comes entirely from its paired XAML file.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Attendance {
    [XamlFilePath("Views/UserModules/Attendance/AttendancePageFilter.xaml")]
    public partial class AttendancePageFilter : ContentPage {
        public AttendancePageFilter() {
            // Builds the XAML-declared controls, so named elements are usable only after this
            // call.
            InitializeComponent();
        }
    }
}
