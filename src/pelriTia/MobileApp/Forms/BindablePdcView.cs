/*
 * Holds one post-dated cheque's data and the state of its check boxes. The flags
 * IsPendingCheckBoxVisible, IsBouncedCheckBoxVisible and IsBounceCheckBoxEnabled default to true
 * and raise no notices. IsPendingCheckBoxEnabled and IsBounceCheckBoxChecked do notify.
 * DetailsVisibility's setter also announces the arrow image derived from it.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A post-dated cheque: pending, dishonoured or replaced; a pending or dishonoured one can be paid.</summary>
    public class BindablePdcView : BindableViewBase
    {
        #region Public property

        public string ReceiptNo { get; set; }
        public string FinancialYearTitle { get; set; }
        public string ChequeStatus { get; set; }
        public DateTime DueDate { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Amount, ExtraCharge and VAT are kept apart; nothing here sums them.
        /// </summary>
        public decimal ExtraCharge { get; set; }
        public decimal VAT { get; set; }
        public string Remarks { get; set; }
        public bool IsPendingCheckBoxVisible { get; set; } = true;
        public bool IsBouncedCheckBoxVisible { get; set; } = true;
        public bool IsBounceCheckBoxEnabled { get; set; } = true;

        /// <summary>A dishonoured cheque's box that can't be ticked shows faded.</summary>
        public double CheckBoxOpacity => IsBounceCheckBoxEnabled ? 1 : 0.5;

        /// <summary>
        /// Starts false, unlike the flags above, so the pending box stays disabled until a caller
        /// enables it.
        /// </summary>
        bool _isPendingCheckBoxEnabled;
        public bool IsPendingCheckBoxEnabled
        {
            get => _isPendingCheckBoxEnabled;
            set => this.RaiseAndSetIfChanged(ref _isPendingCheckBoxEnabled, value);
        }

        bool _isBounceCheckBoxChecked;
        public bool IsBounceCheckBoxChecked
        {
            get => _isBounceCheckBoxChecked;
            set => this.RaiseAndSetIfChanged(ref _isBounceCheckBoxChecked, value);
        }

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
