/*
 * View-model for changing the signed-in user's password. The constructor wires three commands.
 * Save runs IsValid, posts the three passwords, and shows the server's message. When that message
 * reports success, it logs out, wipes the stored login state and cached credentials, and resets
 * navigation to the login form. Text changes rescore the new password into ProgressBarValue, a
 * strength value between 0 and 1.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules
{
    public class ChangePasswordForm : ViewModelBase
    {
        #region- Ctor -
        public ChangePasswordForm() : base() => InitializePage();
        #endregion

        #region- Public Properties -

        /// <summary>
        /// Assigned once by InitializePage during construction; the setters leave them replaceable
        /// afterwards.
        /// </summary>
        public ICommand CancelClickedCommand { get; set; }
        public ICommand SaveClickedCommand { get; set; }
        public ICommand TextChangedCommand { get; set; }

        string _oldPassword;
        public string OldPassword
        {
            get => _oldPassword;
            set => this.RaiseAndSetIfChanged(ref _oldPassword, value);
        }

        string _newPassword;
        public string NewPassword
        {
            get => _newPassword;
            set => this.RaiseAndSetIfChanged(ref _newPassword, value);
        }

        string _confirmPassword;
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => this.RaiseAndSetIfChanged(ref _confirmPassword, value);
        }

        /// <summary>
        /// Set only by IsValid, which clears all four flags first and then sets at most one of
        /// them.
        /// </summary>
        bool _oldPasswordError;
        public bool OldPasswordError
        {
            get => _oldPasswordError;
            set => this.RaiseAndSetIfChanged(ref _oldPasswordError, value);
        }

        bool _newPasswordError;
        public bool NewPasswordError
        {
            get => _newPasswordError;
            set => this.RaiseAndSetIfChanged(ref _newPasswordError, value);
        }

        bool _confirmPasswordError;
        public bool ConfirmPasswordError
        {
            get => _confirmPasswordError;
            set => this.RaiseAndSetIfChanged(ref _confirmPasswordError, value);
        }

        bool _passwordNotMatchedError;
        public bool PasswordNotMatchedError
        {
            get => _passwordNotMatchedError;
            set => this.RaiseAndSetIfChanged(ref _passwordNotMatchedError, value);
        }
        /// <summary>
        /// Strength score from TextChangedMethod, one of 0, 0.2, 0.4, 0.6, 0.8 or 1.
        /// </summary>
        float _progressBarValue;
        public float ProgressBarValue
        {
            get => _progressBarValue;
            set => this.RaiseAndSetIfChanged(ref _progressBarValue, value);
        }
        #endregion

        #region -- Private Helpers --

        void InitializePage()
        {
            CancelClickedCommand = new Command(CancelClickedMethod);
            SaveClickedCommand = new Command(SaveClickedMethod);
            TextChangedCommand = new Command(TextChangedMethod);
        }

        async void SaveClickedMethod(object obj)
        {
            try
            {
                if (IsValid())
                {
                    OperationDetails result;
                    string user = AppSettings.Current.UserLoginName;
                    // The login name is URL-escaped into the address, and a null one is sent as
                    // empty. The passwords, non-empty here because IsValid passed, go in the form
                    // body, so they stay out of the address that servers and proxies log.
                    result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.ChangePasswordSaveApi,
                        Uri.EscapeDataString(user ?? string.Empty)), AppSettings.Current.ApiUrl,
                        new FormUrlEncodedContent(new Dictionary<string, string>
                        {
                            ["oldPassword"] = OldPassword,
                            ["newPassword"] = NewPassword,
                            ["confirmPassword"] = ConfirmPassword
                        }));

                    // Any message is shown to the user, but logout follows only when the
                    // lower-cased message equals the fixed success text. A null message yields
                    // null through ?. and so never matches.
                    await HelperMethods.ShowAlertWithAction("", result.Message, async () =>
                    {
                        if (result.Message?.ToLower() == "password changed successfully")
                        {
                            // The logout address carries the refreshed token, device id and
                            // runtime platform. If the call returns false, the user stays logged
                            // in and remains on this page.
                            var resultLogin = await ApiHelper.PostRequest<bool>(string.Format(TextResource.LogoutApiUrl, App.RefreshedToken,
                                App.DeviceID, Device.RuntimePlatform), AppSettings.Current.ApiUrl);

                            if (resultLogin)
                            {
                                Application.Current.Properties["IsLogin"] = false;
                                // Settings are replaced with a fresh instance before being cached
                                // on the next lines, so the blank settings are what gets stored
                                // under "AppSettings".
                                AppSettings.Current = new AppSettings();
                                await Application.Current.SavePropertiesAsync();

                                // The stored password and email are overwritten with empty strings
                                // rather than removed.
                                await ICCacheManager.SaveSecureObject("pelritia_pwd", string.Empty);
                                await ICCacheManager.SaveSecureObject("pelritia_email", string.Empty);

                                ICCacheManager.SaveObject("AppSettings", AppSettings.Current);
                                // NavigateAndReset clears the back stack, so the user cannot
                                // navigate back into the signed-in pages. The Subscribe is what
                                // actually executes the ReactiveUI command.
                                HostScreen.Router.NavigateAndReset.Execute(new LoginForm()).Subscribe();
                            }
                        }
                    });

                    // The fields are cleared after the alert call completes, whether the server
                    // accepted the change or not.
                    OldPassword = string.Empty;
                    NewPassword = string.Empty;
                    ConfirmPassword = string.Empty;

                }
            }

            catch (Exception e)
            {
                // Because the method is async void, its caller cannot observe failures, so request
                // and alert errors are reported here with the page title.
                HelperMethods.DisplayException(e, PageTitle);
            }
        }

        /// <summary>
        /// The else-if chain reports only the first problem it finds. For example, with both
        /// OldPassword and NewPassword empty, only OldPasswordError is set.
        /// </summary>
        bool IsValid()
        {
            OldPasswordError = false;
            NewPasswordError = false;
            ConfirmPasswordError = false;
            PasswordNotMatchedError = false;

            if (string.IsNullOrEmpty(OldPassword))
                OldPasswordError = true;

            else if (string.IsNullOrEmpty(NewPassword))
                NewPasswordError = true;

            else if (string.IsNullOrEmpty(ConfirmPassword))
                ConfirmPasswordError = true;

            else if (NewPassword != ConfirmPassword)
                PasswordNotMatchedError = true;

            if (!OldPasswordError && !NewPasswordError && !ConfirmPasswordError && !PasswordNotMatchedError)
                return true;

            return false;
        }

        /// <summary>
        /// Each of five criteria adds one point: length of at least 8, a digit, a lowercase letter,
        /// an uppercase letter, and a listed symbol. For example, "abc12345" scores length, digit
        /// and lowercase for 3, giving 3/5 = 0.6.
        /// </summary>
        void TextChangedMethod()
        {
            if (!string.IsNullOrEmpty(NewPassword))
            {
                float resultvalue = 0;
                if (NewPassword.Length >= 8)
                {
                    resultvalue = resultvalue + 1.0f;
                }
                if (System.Text.RegularExpressions.Regex.IsMatch(NewPassword, "\\d"))
                {
                    resultvalue = resultvalue + 1.0f;
                }
                if (System.Text.RegularExpressions.Regex.IsMatch(NewPassword, "[a-z]"))
                {
                    resultvalue = resultvalue + 1.0f;
                }
                if (System.Text.RegularExpressions.Regex.IsMatch(NewPassword, "[A-Z]"))
                {
                    resultvalue = resultvalue + 1.0f;
                }
                // Only the symbols in this class count, so characters such as '-' or '_' add
                // nothing.
                if (System.Text.RegularExpressions.Regex.IsMatch(NewPassword, "[!@#$%^&*(),.?\":{}|<>]"))
                {
                    resultvalue = resultvalue + 1.0f;
                }

                ProgressBarValue = (float)(resultvalue / 5d);
            }
            else
            {
                // A null or empty new password resets the bar to zero.
                ProgressBarValue = 0f;
            }
        }

        async void CancelClickedMethod(object obj)
        {
            // Execute returns an observable, and the Subscribe is needed for the back navigation
            // to actually run.
            HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
        }

        #endregion
    }
}
