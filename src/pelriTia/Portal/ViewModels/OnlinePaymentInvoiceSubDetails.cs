/*
 * One invoice line: its position, cost category group and total.
 */
namespace pelriTia.Portal.ViewModels
{
    public class OnlinePaymentInvoiceSubDetails
    {
        public int Index { get; set; }
        public string CostCategoryGroupName { get; set; }
        public decimal Total { get; set; }
    }
}
