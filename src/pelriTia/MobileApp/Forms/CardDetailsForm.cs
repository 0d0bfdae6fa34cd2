namespace pelriTia.MobileApp.Forms
{
    /// <summary>Registered for the card details page; nothing in this version leads there.</summary>
    public class CardDetailsForm : ViewModelBase
    {
    }
}
