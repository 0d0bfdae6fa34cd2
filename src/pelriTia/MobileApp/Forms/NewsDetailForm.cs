/*
 * Shows one news item with its attachment and website links. The constructor maps the item's
 * attachment into a bindable copy whose FileStatus tracks a download. It also wires the commands:
 * tapping the attachment or a link opens it in the app's web page, the download icon saves the
 * file on the device, and a swipe message opens the side menu.
 */
using System;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One news item: its text, links and attachment; the attachment and the links open in the
    /// app's web page, the download icon saves the attachment on the device.
    /// </summary>
    public class NewsDetailForm : ViewModelBase
    {
        #region Variable(s)

        private SiteNewsView _siteNewsObject;
        private BindableAttachmentFileView _attachment;
        private WebsiteLinkView _selectedWebsiteLink;

        #endregion Variable(s)

        #region Command(s)

        public ICommand AttachmentClickCommand { get; set; }
        public ICommand DonwloadTappedCommand { get; set; }
        public ICommand WebsiteLinksTappedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public SiteNewsView SiteNewsObject
        {
            get { return _siteNewsObject; }
            set { this.RaiseAndSetIfChanged(ref _siteNewsObject, value); }
        }

        public BindableAttachmentFileView Attachment
        {
            get { return _attachment; }
            set { this.RaiseAndSetIfChanged(ref _attachment, value); }
        }

        public WebsiteLinkView SelectedWebsiteLink
        {
            get { return _selectedWebsiteLink; }
            set { this.RaiseAndSetIfChanged(ref _selectedWebsiteLink, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public NewsDetailForm(SiteNewsView news, IScreen hostscreen = null) : base(hostscreen)
        {
            SiteNewsObject = news;
            // The page binds to the mapped copy for the download state and device path. The news
            // item must not be null here, because its Attachment is read.
            Attachment = Mapper.Map<BindableAttachmentFileView>(news.Attachment);
            // A right swipe, announced through MessagingCenter under this message name, opens the
            // side menu.
            MessagingCenter.Subscribe<string>("", "ListViewRightSwipeNewsDetails", async (argumentNewsDetails) => { await SideMenuClicked(); });
            AttachmentClickCommand = new Command<string>(filePath => HelperMethods.OpenWebsiteLinks(filePath, Attachment.FileName, HostScreen));
            DonwloadTappedCommand = new Command<string>(DownloadClicked);
            WebsiteLinksTappedCommand = new Command<WebsiteLinkView>(WebsiteLinkClicked);
        }

        #endregion Constructor(s)

        #region Command / Button Clicked(s)

        /// <summary>
        /// FileStatus moves from Downloading to Downloaded, and FileDevicePath is set only if the
        /// download returns a path.
        /// </summary>
        private async void DownloadClicked(string filePath)
        {
            try
            {
                Attachment.FileStatus = FileStatus.Downloading;
                Attachment.FileDevicePath = await HelperMethods.DownloadAndReturnFilePath(filePath);
                Attachment.FileStatus = FileStatus.Downloaded;
            }
            catch (Exception ex)
            {
                // On failure the status returns to Downloadable, so the download icon can be
                // tapped again.
                Attachment.FileStatus = FileStatus.Downloadable;
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private void WebsiteLinkClicked(WebsiteLinkView link)
        {
            if (link == null)
                return;
            HelperMethods.OpenWebsiteLinks(link.Url, link.Title, HostScreen);
            // The selection is cleared after opening, so the list shows no link as selected when
            // the user returns.
            SelectedWebsiteLink = null;
        }

        #endregion Command / Button Clicked(s)
    }
}
