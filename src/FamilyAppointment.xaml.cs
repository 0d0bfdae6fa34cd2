/*
 * Xamarin.Forms page whose base class is typed with FamilyAppointmentForm; its constructor only
 * builds the layout from the page's compiled XAML.
 */
#pragma warning disable
using System.Reactive.Linq;
using pelriTia.MobileApp.Forms;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyAppointment : ContentPageBase<FamilyAppointmentForm>
    {
        public FamilyAppointment()
        {
            // Creates the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
