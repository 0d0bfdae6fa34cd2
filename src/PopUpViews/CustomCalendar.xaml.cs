/*
 * Shows a popup page whose XAML-defined controls bind to the CalendarForm passed to its
 * constructor.
 */
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomCalendar : PopupPage
    {
        public CustomCalendar(CalendarForm calendarForm)
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so the bindings declared in the XAML resolve
            // against this form.
            BindingContext = calendarForm;
        }
    }
}
