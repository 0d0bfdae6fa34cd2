/*
 * Shows a popup page, with its controls built from compiled XAML and bound to the event form
 * passed to the constructor.
 */
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventFilterPage : PopupPage
    {
        public EventFilterPage(EventForm eventForm)
        {
            InitializeComponent();
            BindingContext = eventForm;
        }
    }
}
