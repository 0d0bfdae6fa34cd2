using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Attachments", in the shape all steps share.</summary>
    public class AddNewChildAttachmentsPage : ContentPageBase<AddNewChildAttachmentsForm>
    {
        public AddNewChildAttachmentsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
