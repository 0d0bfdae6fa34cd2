namespace pelriTia.Portal.ViewModels
{
    public class InvoiceDetails
    {
        public string ItemDescription { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal BalanceAmount { get; set; }
    }
}
