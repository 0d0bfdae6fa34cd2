using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using pelriTia.MobileApp.DependencyService;
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// Alerts, error display, logout and web links, shared by the Forms.
    /// </summary>
    public static class HelperMethods
    {
        public static async Task ShowAlert(string title, string message)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        /// <summary>Shows the message and runs onOk once the user has pressed OK.</summary>
        public static async Task ShowAlertWithAction(string title, string message, Func<Task> onOk)
        {
            await ShowAlert(title, message);
            await onOk();
        }

        public static async Task DisplayException(Exception exception, string pageTitle)
        {
            await ApiHelper.HideProcessingIndicatorPopup();
            await ShowAlert(pageTitle, exception.Message);
        }

        /// <summary>
        /// Tells the portal, then forgets the user: settings and stored credentials are cleared
        /// and the login page becomes the only page.
        /// </summary>
        public static async void Logout(IScreen hostScreen)
        {
            try
            {
                await ApiHelper.PostRequest<bool>(string.Format(TextResource.LogoutApiUrl, App.RefreshedToken,
                    App.DeviceID, Device.RuntimePlatform), AppSettings.Current.ApiUrl);
            }
            catch (Exception)
            {
                // The user is logged out on the phone even when the portal cannot be reached.
                await ApiHelper.HideProcessingIndicatorPopup();
            }

            Application.Current.Properties["IsLogin"] = false;
            AppSettings.Current = new AppSettings();
            App.RefreshedToken = string.Empty;
            await Application.Current.SavePropertiesAsync();
            await ICCacheManager.SaveSecureObject("pelritia_pwd", string.Empty);
            await ICCacheManager.SaveSecureObject("pelritia_email", string.Empty);
            await ICCacheManager.SaveObject("AppSettings", AppSettings.Current);
            hostScreen.Router.NavigateAndReset.Execute(new LoginForm()).Subscribe();
        }

        /// <summary>Shows the address in the app's web page, with the given title.</summary>
        public static void OpenWebsiteLinks(string url, string pageTitle, IScreen hostScreen)
        {
            var form = new WebViewForm(hostScreen) { WebViewUrl = url, PageTitle = pageTitle, BackVisible = true };
            hostScreen.Router.Navigate.Execute(form).Subscribe();
        }

        /// <summary>Opens a file on the device with the platform's previewer.</summary>
        public static async Task OpenFileForPreview(string filePath)
        {
            await Xamarin.Forms.DependencyService.Get<IFilePreviewer>().PreviewFile(filePath);
        }

        /// <summary>
        /// Downloads a file (its address absolute or relative to the portal) into the app's data
        /// folder and returns where it is on the device.
        /// </summary>
        public static async Task<string> DownloadAndReturnFilePath(string url)
        {
            using (var client = new HttpClient())
            {
                var address = new Uri(new Uri(AppSettings.Current.ApiUrl), url);
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "pelriTia.MobileApp", "Downloads");
                Directory.CreateDirectory(folder);
                var filePath = Path.Combine(folder, Path.GetFileName(address.LocalPath));
                File.WriteAllBytes(filePath, await client.GetByteArrayAsync(address));
                return filePath;
            }
        }
    }
}
