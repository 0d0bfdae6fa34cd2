using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Father's Details", in the shape all steps share.</summary>
    public class FatherDetailsPage : ContentPageBase<FatherDetailsForm>
    {
        public FatherDetailsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
