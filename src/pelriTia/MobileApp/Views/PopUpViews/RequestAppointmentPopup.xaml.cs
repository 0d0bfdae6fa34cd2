using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    /// <summary>
    /// The booking popup of a teacher appointment: the teacher's free dates, the time slots of the
    /// chosen date, and close; its BindingContext is a RequestAppointmentPopupForm.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestAppointmentPopup : PopupPage
    {
        public RequestAppointmentPopup()
        {
            InitializeComponent();
        }
    }
}
