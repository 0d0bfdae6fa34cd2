namespace pelriTia.Portal.ViewModels
{
    public class ReceiptDetailView
    {
    }
}
