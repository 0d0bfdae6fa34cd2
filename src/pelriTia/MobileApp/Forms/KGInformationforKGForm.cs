using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Information for KG": the KGInformationforKG part of the record.</summary>
    public class KGInformationforKGForm : RegistrationStepForm
    {
        public KGInformationforKGForm(IScreen hostscreen = null) : base("KGInformationforKG", "Information for KG", hostscreen)
        {
        }
    }
}
