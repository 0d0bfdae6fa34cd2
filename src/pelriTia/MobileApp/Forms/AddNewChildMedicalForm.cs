using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Medical Details": the ChildMedical part of the record.</summary>
    public class AddNewChildMedicalForm : RegistrationStepForm
    {
        public AddNewChildMedicalForm(IScreen hostscreen = null) : base("ChildMedical", "Medical Details", hostscreen)
        {
        }
    }
}
