using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "General Information", in the shape all steps share.</summary>
    public class KGGeneralInformationPage : ContentPageBase<KGGeneralInformationForm>
    {
        public KGGeneralInformationPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
