using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Information for KG", in the shape all steps share.</summary>
    public class KGInformationforKGPage : ContentPageBase<KGInformationforKGForm>
    {
        public KGInformationforKGPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
