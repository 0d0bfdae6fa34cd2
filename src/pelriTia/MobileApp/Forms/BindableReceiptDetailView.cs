/*
 * Holds a paid order's receipt data: family and payer, amounts, the amount in words, the print
 * logo, payment settings and two breakdown lists. All members except DetailsVisibility are
 * auto-properties without notices, so derived values are read as they stand when the view asks.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A payment of the history and its tax receipt.</summary>
    public class BindableReceiptDetailView : BindableViewBase
    {
        #region Public property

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
        public ObservableCollection<BindableOnlinePaymentInvoiceSubDetails> BindableInvoiceSubDetailList { get; set; }
        public ObservableCollection<BindableInvoiceDetails> PaymentInvoiceList { get; set; }

        public string FormattedTransactionDate => TransactionDate.ToString(TextResource.DateFormatKey3);
        /// <summary>
        /// Uses the same pattern as FormattedTransactionDate, so both give identical text.
        /// </summary>
        public string TaxReceiptTransactionDate => TransactionDate.ToString(TextResource.DateFormatKey3);
        /// <summary>
        /// A null or empty list gives false; adding items to the ObservableCollection raises no
        /// notice for this flag.
        /// </summary>
        public bool AdmissionAndReRegistrationListVisibility => BindableInvoiceSubDetailList?.Any() == true;
        public bool OtherListVisibility => PaymentInvoiceList?.Any() == true;

        /// <summary>
        /// Has no paired arrow property here, unlike the payment history row.
        /// </summary>
        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
        }
        #endregion
    }
}
