/*
 * Code-behind for a compiled-XAML Xamarin.Forms page based on ContentPageBase with
 * AttendancePageFilterForm; its constructor only loads the markup.
 */
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels;
using AutoMapper;
using pelriTia.MobileApp.Helpers;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendancePageFilter : ContentPageBase<AttendancePageFilterForm>
    {

        public AttendancePageFilter()
        {
            // Builds the controls from the paired XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
