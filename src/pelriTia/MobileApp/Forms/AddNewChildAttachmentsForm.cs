using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Attachments": the ChildAttachments part of the record.</summary>
    public class AddNewChildAttachmentsForm : RegistrationStepForm
    {
        public AddNewChildAttachmentsForm(IScreen hostscreen = null) : base("ChildAttachments", "Attachments", hostscreen)
        {
        }
    }
}
