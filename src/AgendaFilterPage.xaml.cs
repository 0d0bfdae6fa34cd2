/*
 * Popup page whose XAML bindings read from the given CalendarForm, and which swallows the hardware
 * back button.
 */
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using Rg.Plugins.Popup.Pages;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaFilterPage : PopupPage
    {
        public AgendaFilterPage(CalendarForm calendarForm)
        {
            InitializeComponent();
            BindingContext = calendarForm;
        }


        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it does not dismiss the popup.
            return true;
        }

    }
}
