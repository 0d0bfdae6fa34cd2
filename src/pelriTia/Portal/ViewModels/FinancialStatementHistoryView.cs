/*
 * Every amount and the receipt date are nullable, so a receipt may lack them; the cheque number
 * and cheque date stay as text, and the payer, payment method and bank name describe how it was
 * paid.
 */
using System;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A receipt of a payment.</summary>
    public class FinancialStatementHistoryView
    {
        public string ReceiptId { get; set; }
        public DateTime? ReceiptDate { get; set; }
        public string Description { get; set; }
        public decimal? Amount { get; set; }
        public decimal? DebitAmount { get; set; }
        public string PaymentMethod { get; set; }
        public string Payer { get; set; }
        public string BankName { get; set; }
        public string ChequeNumber { get; set; }
        /// <summary>
        /// Kept as text, unlike ReceiptDate, which is a nullable DateTime.
        /// </summary>
        public string ChequeDate { get; set; }
        public string InventoryStatus { get; set; }
    }
}
