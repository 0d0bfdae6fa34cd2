/*
 * Backs the settings page. OptionTapped matches each tapped option's text to an action: an alert,
 * a portal page, clearing the cache, or the change-password page. The push switch saves the whole
 * settings object, and logout is handed to HelperMethods with the host screen. Portal pages build
 * their address from the API base URL.
 */
using System;
using System.Windows.Input;
using pelriTia.MobileApp.Forms.UserModules;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The settings page: push notifications on or off, the app's options list and logout.
    /// </summary>
    public class SettingsForm : ViewModelBase
    {
        #region Public property

        public ICommand ListTappedCommand { get; set; }
        public ICommand SwitchToggledEventCommand { get; set; }
        public ICommand LogoutClickCommand { get; set; }

        public string VersionText { get; } = "Version " + typeof(App).Assembly.GetName().Version.ToString(3);

        string _selectedOption;
        public string SelectedOption
        {
            get => _selectedOption;
            set => this.RaiseAndSetIfChanged(ref _selectedOption, value);
        }
        #endregion

        #region Constructors

        public SettingsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // Command<string> passes the tapped option's text. It is matched against fixed option
            // names, and a name that matches no case only clears the selection.
            ListTappedCommand = new Command<string>(OptionTapped);
            SwitchToggledEventCommand = new Command(SwitchToggled);
            LogoutClickCommand = new Command(() => HelperMethods.Logout(HostScreen));
        }
        #endregion

        #region Private methods

        async void OptionTapped(string option)
        {
            try
            {
                switch (option)
                {
                    // No option at all returns at once, without resetting the selection.
                    case null:
                        return;
                    case "About":
                        await HelperMethods.ShowAlert(option, VersionText);
                        break;
                    case "Help Center":
                        OpenPortalPage(TextResource.HelpCenterPageUrl, option);
                        break;
                    case "Privacy Policy":
                        OpenPortalPage(TextResource.PrivacyPolicyPageUrl, option);
                        break;
                    case "Report an Issue":
                        OpenPortalPage(TextResource.ReportIssuePageUrl, option);
                        break;
                    case "Clear Cache":
                        await ICCacheManager.ClearCache();
                        await HelperMethods.ShowAlert(option, TextResource.CacheClearedMessage);
                        break;
                    case "Change Password":
                        HostScreen.Router.Navigate.Execute(new ChangePasswordForm { PageTitle = option, BackVisible = true }).Subscribe();
                        break;
                }
                // Cleared so that tapping the same option again selects it again.
                SelectedOption = null;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        void OpenPortalPage(string route, string title)
        {
            HelperMethods.OpenWebsiteLinks(new Uri(new Uri(AppSettings.Current.ApiUrl), route).ToString(), title, HostScreen);
        }

        /// <summary>The switch is bound to AppSettings.Current.IsPushNotificationEnable; the
        /// choice is kept with the settings.</summary>
        async void SwitchToggled()
        {
            // Saves the whole AppSettings object under "AppSettings", not only the switch value.
            await ICCacheManager.SaveObject("AppSettings", AppSettings.Current);
        }
        #endregion
    }
}
