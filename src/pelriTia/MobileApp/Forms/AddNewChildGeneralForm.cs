using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "General Details": the ChildGeneral part of the record.</summary>
    public class AddNewChildGeneralForm : RegistrationStepForm
    {
        public AddNewChildGeneralForm(IScreen hostscreen = null) : base("ChildGeneral", "General Details", hostscreen)
        {
        }
    }
}
