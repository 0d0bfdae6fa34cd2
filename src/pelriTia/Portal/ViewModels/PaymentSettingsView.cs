/*
 * Holds the message printed on a payment receipt.
 */
namespace pelriTia.Portal.ViewModels
{
    public class PaymentSettingsView
    {
        public string PrintReceiptMessage { get; set; }
    }
}
