/*
 * A custom alert for the user: its name, message, checked date, acknowledgement flag as text and
 * feedback.
 */
namespace pelriTia.Portal.ViewModels
{
    public class CustomAlertView
    {
        public string CustomAlertsName { get; set; }
        public string CustomAlertsMessage { get; set; }
        public string CustomAlertsCheckedDate { get; set; }
        public string CustomAlertsIsAcknowledged { get; set; }
        public string FeedbackData { get; set; }

        /// <summary>
        /// Returns CustomAlertsName under the name MessageTitle, as CircularView does.
        /// </summary>
        public string MessageTitle => CustomAlertsName;
    }
}
