/*
 * Logs the user in at the portal, either from the entered fields through LoginCommand or, at
 * construction, from credentials stored by an earlier login. A successful answer fills
 * AppSettings.Current, marks IsLogin in the application properties, stores the credentials and
 * settings, resets navigation to home and may show a birthday popup. A failure is reported to the
 * user under PageTitle and leaves the user on this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Forms.Popup;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The login page's view model. A successful login fills AppSettings.Current from the
    /// portal's answer, stores what logout later clears, and makes home the only page.
    /// </summary>
    public class LoginForm : ViewModelBase
    {
        #region Public property

        public ICommand LoginCommand { get; set; }

        string _userName;
        public string UserName
        {
            get => _userName;
            set => this.RaiseAndSetIfChanged(ref _userName, value);
        }

        string _password;
        public string Password
        {
            get => _password;
            set => this.RaiseAndSetIfChanged(ref _password, value);
        }
        #endregion

        #region Constructors

        public LoginForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.LoginPageTitle;
            LoginCommand = new Command(async () => await Login());
            // AutoLogin is async void, so the constructor returns at its first await.
            AutoLogin();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Logs in again with the stored credentials while the last session did not log out
        /// (logout sets IsLogin to false and empties them).
        /// </summary>
        async void AutoLogin()
        {
            // Only a stored bool true continues; a missing key or a value of another type stops
            // here.
            if (!(Application.Current.Properties.TryGetValue("IsLogin", out var isLogin) && isLogin is bool loggedIn && loggedIn))
                return;
            var email = await ICCacheManager.GetSecureObject("pelritia_email");
            var password = await ICCacheManager.GetSecureObject("pelritia_pwd");
            // A stored flag without both credentials also stops here and leaves the fields as they
            // are.
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                return;
            UserName = email;
            Password = password;
            // The form is built before the router shows it: wait until it does, so that the
            // navigation to home comes after the navigation to login.
            await HostScreen.Router.CurrentViewModel.Where(form => form == this).FirstAsync();
            await Login();
        }

        async Task Login()
        {
            try
            {
                // A user name of only spaces is rejected, but a password of spaces is sent as
                // typed.
                if (string.IsNullOrWhiteSpace(UserName) || string.IsNullOrEmpty(Password))
                {
                    await HelperMethods.ShowAlert(PageTitle, TextResource.LoginFieldsRequiredMessage);
                    return;
                }

                // The user name is trimmed, and the user name, password and device id are escaped
                // before being formatted into the address.
                var result = await ApiHelper.PostRequest<UserLoginView>(string.Format(TextResource.LoginApiUrl,
                    Uri.EscapeDataString(UserName.Trim()), Uri.EscapeDataString(Password),
                    Uri.EscapeDataString(App.DeviceID), Device.RuntimePlatform), AppSettings.Current.ApiUrl);

                // A null answer shows the alert with a null message.
                if (result == null || !result.Success)
                {
                    await HelperMethods.ShowAlert(PageTitle, result?.Message);
                    return;
                }

                var settings = AppSettings.Current;
                // The portal's login name is used; without one, the trimmed entry is kept.
                settings.UserLoginName = result.UserLoginName ?? UserName.Trim();
                settings.UserRefId = result.UserRefId;
                settings.IsParent = result.IsParent;
                settings.SettingsMenuImageUrl = result.SettingsMenuImageUrl;
                settings.OnlinePaymentCurrencyCode = result.OnlinePaymentCurrencyCode;
                // Null lists map as empty, and SelectedStudent is null when there are no children.
                settings.StudentList = Mapper.Map<List<BindableStudentPickListItem>>(result.StudentList ?? new List<Portal.ViewModels.StudentPickListItem>());
                settings.SelectedStudent = settings.StudentList.FirstOrDefault();
                settings.MenuStructureList = Mapper.Map<List<BindableModuleStructureView>>(result.MenuStructureList ?? new List<ModuleStructureView>());
                // Theme colours change only when the portal sends them; otherwise the current ones
                // stay.
                if (!string.IsNullOrEmpty(result.ThemeColor))
                    settings.Settings.ThemeColor = Color.FromHex(result.ThemeColor);
                if (!string.IsNullOrEmpty(result.BgColor))
                    settings.Settings.BgColor = Color.FromHex(result.BgColor);
                App.RefreshedToken = result.Token;

                // These stores happen only after the answer has been applied, so a failed login
                // never saves the flag, the credentials or the settings.
                Application.Current.Properties["IsLogin"] = true;
                await Application.Current.SavePropertiesAsync();
                await ICCacheManager.SaveSecureObject("pelritia_email", UserName.Trim());
                await ICCacheManager.SaveSecureObject("pelritia_pwd", Password);
                await ICCacheManager.SaveObject("AppSettings", settings);

                // NavigateAndReset leaves home as the only form on the stack.
                HostScreen.Router.NavigateAndReset.Execute(new HomeForm(HostScreen)).Subscribe();
                // The first child with a birthday greeting is greeted; OK greets the next one.
                var birthdayStudent = settings.StudentList.FirstOrDefault(student => !string.IsNullOrEmpty(student.BirthdayNotficationMessage));
                if (birthdayStudent != null)
                {
                    var birthdayForm = new BirthdayPopupForm(HostScreen) { Title = TextResource.BirthdayPopupTitle, StudentName = birthdayStudent.ItemName, Message = birthdayStudent.BirthdayNotficationMessage, ItemId = birthdayStudent.ItemId };
                    // The popup is pushed, with animation, after navigation to home has started.
                    await PopupNavigation.Instance.PushAsync(new Views.PopUpViews.BirthdayPopup(birthdayForm), true);
                }
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
