using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The registration step "Family Summary": the KGFamilySummary part of the record.</summary>
    public class KGFamilySummaryForm : RegistrationStepForm
    {
        public KGFamilySummaryForm(IScreen hostscreen = null) : base("KGFamilySummary", "Family Summary", hostscreen)
        {
        }
    }
}
