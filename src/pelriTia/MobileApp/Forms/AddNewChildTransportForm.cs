using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Transport Details": the ChildTransport part of the record.</summary>
    public class AddNewChildTransportForm : RegistrationStepForm
    {
        public AddNewChildTransportForm(IScreen hostscreen = null) : base("ChildTransport", "Transport Details", hostscreen)
        {
        }
    }
}
