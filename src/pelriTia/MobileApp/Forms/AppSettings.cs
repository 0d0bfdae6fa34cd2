using System;
using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// What the app knows of the signed-in user and the school; pages bind to Current. Saved as a
    /// whole with ICCacheManager.SaveObject("AppSettings", ...).
    /// </summary>
    public class AppSettings : BindableViewBase
    {
        /// <summary>
        /// The one place the portal address comes from: the PELRITIA_API_URL environment variable
        /// (the phone stand-in's --api sets it).
        /// </summary>
        public const string ApiUrlVariable = "PELRITIA_API_URL";

        public static AppSettings Current { get; set; } = new AppSettings();

        /// <summary>Set when the user puts off an update that is not forced.</summary>
        public static bool IsUpdateSkipped { get; set; }

        #region Public property

        public string ApiUrl { get; set; } = Environment.GetEnvironmentVariable(ApiUrlVariable);

        public string UserLoginName { get; set; }
        public int UserRefId { get; set; }
        public bool IsParent { get; set; }
        public string SettingsMenuImageUrl { get; set; }
        public string OnlinePaymentCurrencyCode { get; set; }
        public IList<BindableModuleStructureView> MenuStructureList { get; set; } = new List<BindableModuleStructureView>();
        public IList<BindableStudentPickListItem> StudentList { get; set; } = new List<BindableStudentPickListItem>();

        BindableStudentPickListItem _selectedStudent;
        public BindableStudentPickListItem SelectedStudent
        {
            get => _selectedStudent;
            set => this.RaiseAndSetIfChanged(ref _selectedStudent, value);
        }

        bool _isPushNotificationEnable = true;
        public bool IsPushNotificationEnable
        {
            get => _isPushNotificationEnable;
            set => this.RaiseAndSetIfChanged(ref _isPushNotificationEnable, value);
        }

        bool _isAlertsFromPushNotifications;
        public bool IsAlertsFromPushNotifications
        {
            get => _isAlertsFromPushNotifications;
            set => this.RaiseAndSetIfChanged(ref _isAlertsFromPushNotifications, value);
        }

        bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => this.RaiseAndSetIfChanged(ref _isBusy, value);
        }

        ThemeSettings _settings = new ThemeSettings();
        public ThemeSettings Settings
        {
            get => _settings;
            set => this.RaiseAndSetIfChanged(ref _settings, value);
        }
        #endregion
    }
}
