/*
 * Holds a child's registration data from the portal as auto-properties and derives every display
 * flag of the card from them. Only DetailsVisibility notifies, and it also announces the arrow
 * derived from it. The other values raise no notices, so they are read as they stand when the card
 * binds. Once IsPaid is true, both check boxes turn disabled and the receipt link shows.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A child's card on the registration page: its data from the portal, and what the card
    /// shows of it (open or closed, which check boxes, Pay Now or View Receipt).
    /// </summary>
    public class BindableRegistrationExistingStudentView : BindableViewBase
    {
        bool _detailsVisibility;

        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string GradeName { get; set; }
        public decimal CurrentYearFeesAmount { get; set; }
        public string TransportationFeeMessage { get; set; }
        public decimal TransportationFees { get; set; }
        public bool IsTransportationSelected { get; set; }
        public string ReRegistrationMessage { get; set; }
        public bool IsReRegistered { get; set; }
        public bool IsPaid { get; set; }
        public string ReceiptNumber { get; set; }

        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set
            {
                this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
                this.RaisePropertyChanged(nameof(ArrowImageSource));
            }
        }

        /// <summary>
        /// True whenever StudentName has text; null or empty gives false.
        /// </summary>
        public bool PickUpDataAvailable => !string.IsNullOrEmpty(StudentName);
        public string ArrowImageSource => DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
        public bool ShowTransportationDeposit => TransportationFees > 0;
        /// <summary>
        /// The transport box shows only for a positive fee, so 150 shows it and 0 hides it.
        /// </summary>
        public bool TransportationFeeCheckBoxVisible => ShowTransportationDeposit;
        public bool TransportationFeeCheckBoxChecked => IsTransportationSelected;
        public bool TransportationFeeCheckBoxDisabled => IsPaid;
        /// <summary>
        /// Formats with two decimals in the current culture: 150 gives "150.00" and 7.5 gives
        /// "7.50".
        /// </summary>
        public string TransportationFeesFormatted => TransportationFees.ToString("0.00");
        public bool ReRegistrationCheckBoxVisible => !string.IsNullOrEmpty(ReRegistrationMessage);
        public bool ReRegistrationCheckBoxChecked => IsReRegistered;
        public bool ReRegistrationCheckBoxDisabled => IsPaid;
        public bool UploadStudentPictureButtonVisible => false;
        public string UploadStudentPictureButtonText => string.Empty;
        /// <summary>
        /// Shows for a child who is re-registered and not yet paid; paying hides the button as the
        /// receipt link appears.
        /// </summary>
        public bool PaymentButtonVisible => IsReRegistered && !IsPaid;
        public bool PaymentButtonDisabled => IsReRegistered;
        public bool ReceiptLinkVisible => IsPaid;
    }
}
