using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Mother's Details", in the shape all steps share.</summary>
    public class MotherDetailsPage : ContentPageBase<MotherDetailsForm>
    {
        public MotherDetailsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
