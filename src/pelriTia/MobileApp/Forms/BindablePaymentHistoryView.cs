/*
 * Holds one past payment for an expandable row. Its data are auto-properties that raise no
 * notices. Only DetailsVisibility notifies, and its setter also announces ArrowImageSource, which
 * is derived from it, so the arrow flips with the row.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A past quick payment or top-up, with the receipt the portal keeps for it.</summary>
    public class BindablePaymentHistoryView : BindableViewBase
    {
        #region Public property

        public string OrderId { get; set; }
        public string PaymentModule { get; set; }
        public string PaymentStatus { get; set; }
        public DateTime TransactionDate { get; set; }
        public decimal Amount { get; set; }
        public string ReceiptPath { get; set; }

        /// <summary>
        /// TransactionDate is not nullable, so this always yields text in the DateFormatKey3
        /// pattern.
        /// </summary>
        public string FormattedTransactionDate => TransactionDate.ToString(TextResource.DateFormatKey3);
        /// <summary>
        /// The download icon appears only when a receipt path is present.
        /// </summary>
        public bool DownloadIconVisibility => !string.IsNullOrEmpty(ReceiptPath);

        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set
            {
                this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
                this.RaisePropertyChanged(nameof(ArrowImageSource));
            }
        }

        public string ArrowImageSource => DetailsVisibility ? "up_arrow.png" : "down_arrow.png";

        #endregion
    }
}
