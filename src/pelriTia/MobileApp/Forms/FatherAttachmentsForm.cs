using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Father's Attachments": the FatherAttachments part of the record.</summary>
    public class FatherAttachmentsForm : RegistrationStepForm
    {
        public FatherAttachmentsForm(IScreen hostscreen = null) : base("FatherAttachments", "Father's Attachments", hostscreen)
        {
        }
    }
}
