using System;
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

        /// <summary>
        /// Downloads the file at url (absolute, or relative to the portal) into the app's download
        /// folder; returns where it is.
        /// </summary>
        public static async Task<string> DownloadAndReturnFilePath(string url)
        {
            var uri = new Uri(new Uri(AppSettings.Current.ApiUrl), url);
            var path = Downloader.CaiCache.GetDownloadPath(uri);
            await Downloader.CaiCache.Download(uri, path);
            return path;
        }

        /// <summary>
        /// Downloads an attachment that is not on the phone yet; its status follows the download,
        /// and a failure is shown and leaves it to be tried again.
        /// </summary>
        public static async Task DownloadAttachment(BindableAttachmentFileView attachment, string pageTitle)
        {
            if (string.IsNullOrEmpty(attachment?.FilePath) || attachment.FileStatus != FileStatus.Downloadable)
                return;
            try
            {
                attachment.FileStatus = FileStatus.Downloading;
                attachment.FileDevicePath = await DownloadAndReturnFilePath(attachment.FilePath);
                attachment.FileStatus = FileStatus.Downloaded;
            }
            catch (Exception ex)
            {
                attachment.FileStatus = FileStatus.Downloadable;
                await DisplayException(ex, pageTitle);
            }
        }

        /// <summary>Downloads an attachment that is not on the phone yet, then opens it.</summary>
        public static async Task OpenAttachment(BindableAttachmentFileView attachment, string pageTitle)
        {
            await DownloadAttachment(attachment, pageTitle);
            if (!string.IsNullOrEmpty(attachment?.FileDevicePath))
                await OpenFileForPreview(attachment.FileDevicePath);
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
    }
}
