/*
 * Holds one proforma invoice for a selectable, expandable row. Amount, VatAmount and TotalAmount
 * are stored as given, and no sum is computed here. IsCheckBoxVisible and IsCheckBoxEnabled
 * default to true and don't notify. IsCheckBoxChecked and DetailsVisibility do notify, and
 * DetailsVisibility also announces the arrow image derived from it.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A miscellaneous fee the school asks for (a proforma invoice), to be picked and paid.</summary>
    public class BindableProformaView : BindableViewBase
    {
        #region Public property

        public string ProformaId { get; set; }
        public string Description { get; set; }
        public string StudentName { get; set; }
        public DateTime ExpiryDate { get; set; }
        public decimal Amount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public string FilePath { get; set; }
        public bool IsCheckBoxVisible { get; set; } = true;
        public bool IsCheckBoxEnabled { get; set; } = true;

        /// <summary>
        /// The download icon shows only when FilePath is non-empty.
        /// </summary>
        public bool DownloadIconVisibility => !string.IsNullOrEmpty(FilePath);
        /// <summary>A box that can't be ticked shows faded.</summary>
        public double CheckBoxOpacity => IsCheckBoxEnabled ? 1 : 0.5;

        /// <summary>
        /// Starts unticked; each actual change raises a notice.
        /// </summary>
        bool _isCheckBoxChecked;
        public bool IsCheckBoxChecked
        {
            get => _isCheckBoxChecked;
            set => this.RaiseAndSetIfChanged(ref _isCheckBoxChecked, value);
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
