/*
 * A receipt of an online payment: order, family, parent, module and full status, transaction date,
 * list amount, advance fee, VAT and amount, the amount in words, the logo to print, payment
 * settings, its lines by cost category and the invoices paid.
 */
using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class ReceiptDetailView
    {
        public string OrderId { get; set; }
        public string FamilyId { get; set; }
        public string ParentName { get; set; }
        public string PaymentModule { get; set; }
        public string PaymentFullStatus { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal ListAmount { get; set; }
        public decimal AdvanceFee { get; set; }
        public decimal TotalVAT { get; set; }
        public decimal Amount { get; set; }
        public string AmountInWords { get; set; }
        public string PrintLogo { get; set; }
        public PaymentSettingsView PaymentSettings { get; set; }
        public List<OnlinePaymentInvoiceSubDetails> InvoiceSubDetailList { get; set; }
        public List<InvoiceDetails> PaymentInvoiceList { get; set; }
    }
}
