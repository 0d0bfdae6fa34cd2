using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Medical Details", in the shape all steps share.</summary>
    public class AddNewChildMedicalPage : ContentPageBase<AddNewChildMedicalForm>
    {
        public AddNewChildMedicalPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
