using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "General Details", in the shape all steps share.</summary>
    public class AddNewChildGeneralPage : ContentPageBase<AddNewChildGeneralForm>
    {
        public AddNewChildGeneralPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
