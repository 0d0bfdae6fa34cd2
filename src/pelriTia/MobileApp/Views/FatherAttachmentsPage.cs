using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Father's Attachments", in the shape all steps share.</summary>
    public class FatherAttachmentsPage : ContentPageBase<FatherAttachmentsForm>
    {
        public FatherAttachmentsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
