using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Mother's Details": the Mother part of the record.</summary>
    public class MotherDetailsForm : RegistrationStepForm
    {
        public MotherDetailsForm(IScreen hostscreen = null) : base("Mother", "Mother's Details", hostscreen)
        {
        }
    }
}
