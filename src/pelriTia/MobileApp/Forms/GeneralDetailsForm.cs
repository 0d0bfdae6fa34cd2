using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "General Details": the General part of the record.</summary>
    public class GeneralDetailsForm : RegistrationStepForm
    {
        public GeneralDetailsForm(IScreen hostscreen = null) : base("General", "General Details", hostscreen)
        {
        }
    }
}
