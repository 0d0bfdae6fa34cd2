using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Academics Details": the ChildAcademics part of the record.</summary>
    public class AddNewChildAcademicsForm : RegistrationStepForm
    {
        public AddNewChildAcademicsForm(IScreen hostscreen = null) : base("ChildAcademics", "Academics Details", hostscreen)
        {
        }
    }
}
