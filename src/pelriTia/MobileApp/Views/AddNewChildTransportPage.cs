using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Transport Details", in the shape all steps share.</summary>
    public class AddNewChildTransportPage : ContentPageBase<AddNewChildTransportForm>
    {
        public AddNewChildTransportPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
