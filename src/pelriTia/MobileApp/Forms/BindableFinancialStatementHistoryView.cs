/*
 * Holds one receipt's amounts, payment means and cheque details for an expandable row in the
 * statement history. All stored values are set through RaiseAndSetIfChanged. The open or closed
 * state is two independent notifying properties, DetailsVisibility and ArrowImageSource, and
 * nothing here links them, so whoever toggles the row sets both. A new row starts closed with the
 * down arrow, and the receipt date reaches the view through FormattedReceiptDate, computed on each
 * read.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A receipt in the statement history; its row shows the details when opened.</summary>
    public class BindableFinancialStatementHistoryView : BindableViewBase
    {
        string _receiptId;
        public string ReceiptId
        {
            get => _receiptId;
            set => this.RaiseAndSetIfChanged(ref _receiptId, value);
        }

        DateTime? _receiptDate;
        public DateTime? ReceiptDate
        {
            get => _receiptDate;
            set => this.RaiseAndSetIfChanged(ref _receiptDate, value);
        }

        string _description;
        public string Description
        {
            get => _description;
            set => this.RaiseAndSetIfChanged(ref _description, value);
        }

        /// <summary>
        /// Nullable, so a receipt without an amount keeps null instead of zero.
        /// </summary>
        decimal? _amount;
        public decimal? Amount
        {
            get => _amount;
            set => this.RaiseAndSetIfChanged(ref _amount, value);
        }

        decimal? _debitAmount;
        public decimal? DebitAmount
        {
            get => _debitAmount;
            set => this.RaiseAndSetIfChanged(ref _debitAmount, value);
        }

        string _paymentMethod;
        public string PaymentMethod
        {
            get => _paymentMethod;
            set => this.RaiseAndSetIfChanged(ref _paymentMethod, value);
        }

        string _payer;
        public string Payer
        {
            get => _payer;
            set => this.RaiseAndSetIfChanged(ref _payer, value);
        }

        string _bankName;
        public string BankName
        {
            get => _bankName;
            set => this.RaiseAndSetIfChanged(ref _bankName, value);
        }

        string _chequeNumber;
        public string ChequeNumber
        {
            get => _chequeNumber;
            set => this.RaiseAndSetIfChanged(ref _chequeNumber, value);
        }

        /// <summary>
        /// Kept as text, unlike ReceiptDate, so no date pattern is applied to it here.
        /// </summary>
        string _chequeDate;
        public string ChequeDate
        {
            get => _chequeDate;
            set => this.RaiseAndSetIfChanged(ref _chequeDate, value);
        }

        string _inventoryStatus;
        public string InventoryStatus
        {
            get => _inventoryStatus;
            set => this.RaiseAndSetIfChanged(ref _inventoryStatus, value);
        }

        /// <summary>
        /// False by default, so the row starts closed.
        /// </summary>
        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
        }

        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }

        /// <summary>
        /// Formats with the pattern held in TextResource.DateFormatKey3; a null ReceiptDate yields
        /// null, and ReceiptDate's setter raises no notice for this property.
        /// </summary>
        public string FormattedReceiptDate => ReceiptDate?.ToString(MobileApp.TextResource.DateFormatKey3);
    }
}
