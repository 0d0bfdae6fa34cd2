/*
 * Holds one cost group's line of an invoice breakdown; TotalString shows the total with two
 * decimals, so 12.5 becomes "12.50".
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableOnlinePaymentInvoiceSubDetails : BindableViewBase
    {
        public int Index { get; set; }
        public string CostCategoryGroupName { get; set; }
        public decimal Total { get; set; }
        public string TotalString => Total.ToString("F2");
    }
}
