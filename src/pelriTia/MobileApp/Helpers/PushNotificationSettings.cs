using ReactiveUI;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// The number of unread push notifications, shared by the pages that show it.
    /// </summary>
    public class PushNotificationSettings : ReactiveObject
    {
        public static PushNotificationSettings Current { get; } = new PushNotificationSettings();

        int _pushNotificationCount;
        public int PushNotificationCount
        {
            get => _pushNotificationCount;
            set => this.RaiseAndSetIfChanged(ref _pushNotificationCount, value);
        }
    }
}
