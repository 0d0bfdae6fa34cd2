namespace pelriTia.Portal.ViewModels
{
    public class InvoiceDetails
    {
    }
}
