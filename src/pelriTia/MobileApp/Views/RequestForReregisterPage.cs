using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The re-registration request page, registered with the common header only: nothing in this version leads there.</summary>
    public class RequestForReregisterPage : ContentPageBase<RequestForReregisterForm>
    {
        public RequestForReregisterPage()
        {
            Content = new ContentView { ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamHeader"] };
        }
    }
}
