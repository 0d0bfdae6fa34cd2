using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "General Information": the KGGeneralInformation part of the record.</summary>
    public class KGGeneralInformationForm : RegistrationStepForm
    {
        public KGGeneralInformationForm(IScreen hostscreen = null) : base("KGGeneralInformation", "General Information", hostscreen)
        {
        }
    }
}
