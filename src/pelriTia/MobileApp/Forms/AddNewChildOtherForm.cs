using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Other Details": the ChildOther part of the record.</summary>
    public class AddNewChildOtherForm : RegistrationStepForm
    {
        public AddNewChildOtherForm(IScreen hostscreen = null) : base("ChildOther", "Other Details", hostscreen)
        {
        }
    }
}
