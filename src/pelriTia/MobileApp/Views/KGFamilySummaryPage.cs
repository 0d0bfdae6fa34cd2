using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Family Summary", in the shape all steps share.</summary>
    public class KGFamilySummaryPage : ContentPageBase<KGFamilySummaryForm>
    {
        public KGFamilySummaryPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
