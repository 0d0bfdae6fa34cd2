/*
 * A push notification's data: module name, type, message, module code, the user's reference id and
 * a count.
 */
namespace pelriTia.Common.ViewModels
{
    public class UserPushNotificationView
    {
        public string NotificationModuleName { get; set; }
        public string NotificationType { get; set; }
        public string NotificationMessage { get; set; }
        public string ModuleCode { get; set; }
        public int UserRefId { get; set; }
        public int NotificationCount { get; set; }
    }
}
