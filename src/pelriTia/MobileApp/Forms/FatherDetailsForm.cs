using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Father's Details": the Father part of the record.</summary>
    public class FatherDetailsForm : RegistrationStepForm
    {
        public FatherDetailsForm(IScreen hostscreen = null) : base("Father", "Father's Details", hostscreen)
        {
        }
    }
}
