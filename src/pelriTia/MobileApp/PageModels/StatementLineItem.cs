using System;

namespace pelriTia.MobileApp.PageModels
{
    /// <summary>
    /// One line of a cashless card's statement; a purchase has the TransactionId of its bill, a
    /// top-up has none.
    /// </summary>
    public class StatementLineItem
    {
        public string TransactionId { get; set; }
        public DateTime TransactionDate { get; set; }
        public string CashlessTransactionTypeName { get; set; }
        public decimal Amount { get; set; }

        public string TransactionDateFormatted => TransactionDate.ToString("dd MMM yyyy");
    }
}
