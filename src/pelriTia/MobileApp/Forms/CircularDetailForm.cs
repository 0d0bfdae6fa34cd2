/*
 * Shows one circular that the caller passes in. The constructor stores it, maps its attachments
 * into bindable items and sets up three tap commands. Tapping an attachment or a link sends its
 * address and title, with the host screen, to HelperMethods.OpenWebsiteLinks. The download command
 * moves the attachment's FileStatus from Downloading to Downloaded, or back to Downloadable when
 * the download throws, so the page can show each state.
 */
using System;
using System.Collections.Generic;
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
    /// One circular: its text, attachments and links; an attachment or link opens in the app's
    /// web page, the download icon saves the attachment on the device.
    /// </summary>
    public class CircularDetailForm : ViewModelBase
    {
        #region Variable(s)

        private CircularView _circularObject;
        private List<BindableAttachmentFileView> _attachmentList;
        private WebsiteLinkView _currentWebsiteLink;

        #endregion Variable(s)

        #region Command(s)

        public ICommand AttachmentListTappedCommand { get; set; }
        public ICommand DownloadTappedCommand { get; set; }
        public ICommand WebsiteLinksTappedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public CircularView CircularObject
        {
            get { return _circularObject; }
            set { this.RaiseAndSetIfChanged(ref _circularObject, value); }
        }

        public List<BindableAttachmentFileView> AttachmentList
        {
            get { return _attachmentList; }
            set { this.RaiseAndSetIfChanged(ref _attachmentList, value); }
        }

        public WebsiteLinkView CurrentWebsiteLink
        {
            get { return _currentWebsiteLink; }
            set { this.RaiseAndSetIfChanged(ref _currentWebsiteLink, value); }
        }

        /// <summary>
        /// Each attachment row is sized at 40 units, so 3 attachments give 120. The constructor's
        /// fallback makes sure AttachmentList is not null when the form is first built.
        /// </summary>
        public int AttachmentListViewHeight => AttachmentList.Count * 40;
        /// <summary>
        /// A circular with no WebsiteLinks collection counts as zero rows and gives a height of 0;
        /// 2 links give 80.
        /// </summary>
        public int LinkListViewHeight => (CircularObject.WebsiteLinks?.Count ?? 0) * 40;

        #endregion Public Properties

        #region Constructor(s)

        public CircularDetailForm(CircularView circular, IScreen hostscreen = null) : base(hostscreen)
        {
            CircularObject = circular;
            // When mapping gives null, an empty list is used instead, so AttachmentListViewHeight
            // always has a list to count.
            AttachmentList = Mapper.Map<List<BindableAttachmentFileView>>(circular.AttachmentList) ?? new List<BindableAttachmentFileView>();
            AttachmentListTappedCommand = new Command<BindableAttachmentFileView>(attachment => HelperMethods.OpenWebsiteLinks(attachment.FilePath, attachment.DisplayName, HostScreen));
            DownloadTappedCommand = new Command<BindableAttachmentFileView>(DownloadClicked);
            WebsiteLinksTappedCommand = new Command<WebsiteLinkView>(WebsiteLinkClicked);
        }

        #endregion Constructor(s)

        #region Command / Button Clicked(s)

        /// <summary>
        /// This is async void because a Command calls it and nothing awaits it, so every failure
        /// has to be caught here. FileDevicePath is set only when the download returns a path.
        /// </summary>
        private async void DownloadClicked(BindableAttachmentFileView attachment)
        {
            try
            {
                attachment.FileStatus = FileStatus.Downloading;
                attachment.FileDevicePath = await HelperMethods.DownloadAndReturnFilePath(attachment.FilePath);
                attachment.FileStatus = FileStatus.Downloaded;
            }
            catch (Exception ex)
            {
                // Going back to Downloadable shows the download icon again, so the user can retry
                // after a failure.
                attachment.FileStatus = FileStatus.Downloadable;
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private void WebsiteLinkClicked(WebsiteLinkView link)
        {
            // A null link is ignored.
            if (link == null)
                return;
            HelperMethods.OpenWebsiteLinks(link.Url, link.Title, HostScreen);
            // Setting the bound link back to null deselects it, so a second tap on the same link
            // runs the command again.
            CurrentWebsiteLink = null;
        }

        #endregion Command / Button Clicked(s)
    }
}
