/*
 * Exposes one alert object to the detail page and derives a visibility flag for each of its text
 * fields from whether that text is null or empty. The flags are computed, so the setter announces
 * all of them whenever the alert is replaced.
 */
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.MessageFromSchool
{
    /// <summary>
    /// One alert of the messages from school: its name, message, date, acknowledgement and the
    /// user's feedback, each shown only when the alert has it.
    /// </summary>
    public class HistoryDetailForm : ViewModelBase
    {
        #region Variable(s)

        private CustomAlertView _historyDetailsObject;

        #endregion Variable(s)

        #region Public Properties

        public CustomAlertView HistoryDetailsObject
        {
            get { return _historyDetailsObject; }
            set
            {
                this.RaiseAndSetIfChanged(ref _historyDetailsObject, value);
                // Without these notices the bound rows would keep the visibility of the previous
                // alert.
                this.RaisePropertyChanged(nameof(DetailsVisibility));
                this.RaisePropertyChanged(nameof(IsTitleAvailable));
                this.RaisePropertyChanged(nameof(IsMessageAvailable));
                this.RaisePropertyChanged(nameof(IsDateAvailable));
                this.RaisePropertyChanged(nameof(IsAcknowledgedAvailable));
                this.RaisePropertyChanged(nameof(IsFeedbackAvailable));
            }
        }

        public bool DetailsVisibility => HistoryDetailsObject != null;
        /// <summary>
        /// For a null alert the ?. yields null, so each flag is false and the page hides every row.
        /// </summary>
        public bool IsTitleAvailable => !string.IsNullOrEmpty(HistoryDetailsObject?.CustomAlertsName);
        public bool IsMessageAvailable => !string.IsNullOrEmpty(HistoryDetailsObject?.CustomAlertsMessage);
        public bool IsDateAvailable => !string.IsNullOrEmpty(HistoryDetailsObject?.CustomAlertsCheckedDate);
        public bool IsAcknowledgedAvailable => !string.IsNullOrEmpty(HistoryDetailsObject?.CustomAlertsIsAcknowledged);
        public bool IsFeedbackAvailable => !string.IsNullOrEmpty(HistoryDetailsObject?.FeedbackData);

        #endregion Public Properties
    }
}
