using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Mother's Attachments": the MotherAttachments part of the record.</summary>
    public class MotherAttachmentsForm : RegistrationStepForm
    {
        public MotherAttachmentsForm(IScreen hostscreen = null) : base("MotherAttachments", "Mother's Attachments", hostscreen)
        {
        }
    }
}
