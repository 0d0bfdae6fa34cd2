namespace pelriTia.Portal.ViewModels
{
    public class OnlinePaymentInvoiceSubDetails
    {
    }
}
