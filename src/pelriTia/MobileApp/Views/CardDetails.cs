using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The card details page, registered with nothing on it: nothing in this version leads there.</summary>
    public class CardDetails : ContentPageBase<CardDetailsForm>
    {
    }
}
