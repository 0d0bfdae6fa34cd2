/*
 * Holds the currency code of a financial statement's amounts.
 */
namespace pelriTia.Portal.ViewModels.Setup.Lookup
{
    public class CurrencyView
    {
        public string CurrencyCode { get; set; }
    }
}
