/*
 * Holds a pending invoice's amounts and the user's choice of how much to pay. The invoice data are
 * plain auto-properties without change notices. SelectedPaymentType and OtherAmountEntered do
 * notify. Because the radio images, the entry state, the remaining due and its visibility are
 * computed, those two setters also announce each of them by name. SelectedAmount turns the choice
 * into an amount, and the other computed values hinge on it.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A pending invoice and the amount the user chooses to pay of it: the total, the minimum or
    /// another amount.
    /// </summary>
    public class BindableInvoiceDetails : BindableViewBase
    {
        /// <summary>
        /// Total is the first member, so a new instance starts with Total selected.
        /// </summary>
        public enum PaymentType { Total, Minimum, Other }

        const string RadioChecked = "radio_checked.png";
        const string RadioUnchecked = "radio_unchecked.png";

        #region Public property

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
        public ObservableCollection<BindableOnlinePaymentInvoiceSubDetails> BindableInvoiceSubDetailsList { get; set; }

        public bool IsHeaderTextVisible => !string.IsNullOrEmpty(HeaderText);
        public bool IsMinimumAmountOptionVisible => MinimumAmount > 0;
        /// <summary>
        /// True only for a positive minimum whose percentage is zero; for example, minimum 300 with
        /// percentage 0 shows it, while minimum 300 with percentage 30 doesn't.
        /// </summary>
        public bool IsMinimumFixedAmountVisible => MinimumAmount > 0 && MinimumAmountPercentage == 0;
        public decimal MinimumFixedAmount => MinimumAmount;
        public bool VatAndGrandTotalVisibility => TotalVATAmount > 0;
        /// <summary>
        /// Adds VAT to the total, so 1000 + 50 = 1050; the remaining due below is measured against
        /// TotalAmount without VAT.
        /// </summary>
        public decimal GrandTotal => TotalAmount + TotalVATAmount;

        PaymentType _selectedPaymentType;
        public PaymentType SelectedPaymentType
        {
            get => _selectedPaymentType;
            set
            {
                // The field is written first, so the notices below make bindings read the new
                // type; these six notices are raised even when the value didn't change.
                this.RaiseAndSetIfChanged(ref _selectedPaymentType, value);
                this.RaisePropertyChanged(nameof(TotalAmountRadioButtonImage));
                this.RaisePropertyChanged(nameof(MinimumAmountRadioButtonImage));
                this.RaisePropertyChanged(nameof(OtherAmountRadioButtonImage));
                this.RaisePropertyChanged(nameof(IsOtherAmountEntryEnabled));
                this.RaisePropertyChanged(nameof(RemainingPaymentDue));
                this.RaisePropertyChanged(nameof(IsRemainingPaymentDueVisible));
            }
        }

        public string TotalAmountRadioButtonImage => SelectedPaymentType == PaymentType.Total ? RadioChecked : RadioUnchecked;
        public string MinimumAmountRadioButtonImage => SelectedPaymentType == PaymentType.Minimum ? RadioChecked : RadioUnchecked;
        public string OtherAmountRadioButtonImage => SelectedPaymentType == PaymentType.Other ? RadioChecked : RadioUnchecked;
        public bool IsOtherAmountEntryEnabled => SelectedPaymentType == PaymentType.Other;

        string _otherAmountEntered;
        public string OtherAmountEntered
        {
            get => _otherAmountEntered;
            set
            {
                this.RaiseAndSetIfChanged(ref _otherAmountEntered, value);
                this.RaisePropertyChanged(nameof(RemainingPaymentDue));
                this.RaisePropertyChanged(nameof(IsRemainingPaymentDueVisible));
            }
        }

        string _otherAmountErrorMessage;
        public string OtherAmountErrorMessage
        {
            get => _otherAmountErrorMessage;
            set => this.RaiseAndSetIfChanged(ref _otherAmountErrorMessage, value);
        }

        bool _isOtherAmountErrorMessaheVisible;
        public bool IsOtherAmountErrorMessaheVisible
        {
            get => _isOtherAmountErrorMessaheVisible;
            set => this.RaiseAndSetIfChanged(ref _isOtherAmountErrorMessaheVisible, value);
        }

        /// <summary>The amount to pay for the chosen type; null while another amount is not a number.</summary>
        public decimal? SelectedAmount
        {
            get
            {
                switch (SelectedPaymentType)
                {
                    case PaymentType.Minimum:
                        return MinimumAmount;
                    case PaymentType.Other:
                        // Parses in the invariant culture with NumberStyles.Number: "1,250.50"
                        // gives 1250.50 and "-5" gives -5, while null, empty or "abc" fail and
                        // give null.
                        return decimal.TryParse(OtherAmountEntered, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) ? amount : (decimal?)null;
                    default:
                        return TotalAmount;
                }
            }
        }

        /// <summary>
        /// An unparsable Other amount counts as zero. For a total of 1000, choosing minimum 300
        /// gives 700, choosing Total gives 0, and an Other amount of 1200 gives -200.
        /// </summary>
        public decimal RemainingPaymentDue => TotalAmount - (SelectedAmount ?? 0);
        /// <summary>
        /// A null SelectedAmount compares false, so unparsed text hides this. For a total of 1000,
        /// Other "250" shows 750, while Other "1200" hides it because nothing remains.
        /// </summary>
        public bool IsRemainingPaymentDueVisible => SelectedPaymentType != PaymentType.Total && SelectedAmount > 0 && RemainingPaymentDue > 0;
        #endregion
    }
}
