using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Mother's Attachments", in the shape all steps share.</summary>
    public class MotherAttachmentsPage : ContentPageBase<MotherAttachmentsForm>
    {
        public MotherAttachmentsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
