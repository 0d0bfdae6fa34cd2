/*
 * An invoice to pay online: number, header text, academic year, merchant, total with its VAT, the
 * minimum payable as an amount and a whole-number percentage, the student with grade and group,
 * the amount, its lines grouped by cost category, and item description, quantity, price and
 * balance.
 */
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class InvoiceDetails
    {
        public string InvoiceNumber { get; set; }
        public string HeaderText { get; set; }
        public string AcademicYear { get; set; }
        public string MerchantName { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalVATAmount { get; set; }
        public decimal MinimumAmount { get; set; }
        public int MinimumAmountPercentage { get; set; }
        public string StudentNameAndGrade { get; set; }
        public string GroupName { get; set; }
        public decimal Amount { get; set; }
        public List<OnlinePaymentInvoiceSubDetails> InvoiceSubDetailsList { get; set; }
        public string ItemDescription { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal BalanceAmount { get; set; }
    }
}
