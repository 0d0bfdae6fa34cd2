/*
 * Backs the agenda detail page. It holds the selected agenda, its attachment list and the heights
 * the view uses for its attachment and link lists. Three commands react to taps: an attachment row
 * opens its local file for preview, the download button previews on iOS and downloads on other
 * platforms, and a website link is opened through the shared helper with this page's router host.
 * Errors from file actions are shown to the user under the page title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using pelriTia.MobileApp.Helpers;
using pelriTia.Common.ViewModels;

namespace pelriTia.MobileApp.Forms.UserModules.NotificationCenter
{
    public class NotificationCenterDetailsForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Starts as an empty agenda so bindings read a non-null object before a real agenda is
        /// assigned.
        /// </summary>
        private BindableAgendaView _selectedAgenda = new BindableAgendaView();
        /// <summary>
        /// Height values for the attachment and link list views, exposed for binding with change
        /// notification.
        /// </summary>
        private int _attachmentListViewHeight;
        private IList<BindableAttachmentFileView> _attachmentList;
        private int _linkListViewHeight;

        #endregion Variable(s)

        #region Command(s)

        public ICommand AttachmentListTappedCommand { get; set; }

        public ICommand DownloadTappedCommand { get; set; }

        public ICommand WebsiteLinksTappedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public BindableAgendaView SelectedAgenda
        {
            get { return _selectedAgenda; }
            set { this.RaiseAndSetIfChanged(ref _selectedAgenda, value); }
        }

        public int AttachmentListViewHeight
        {
            get { return _attachmentListViewHeight; }
            set { this.RaiseAndSetIfChanged(ref _attachmentListViewHeight, value); }
        }

        public IList<BindableAttachmentFileView> AttachmentList
        {
            get { return _attachmentList; }
            set { this.RaiseAndSetIfChanged(ref _attachmentList, value); }
        }

        public int LinkListViewHeight
        {
            get { return _linkListViewHeight; }
            set { this.RaiseAndSetIfChanged(ref _linkListViewHeight, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public NotificationCenterDetailsForm() : base()
        {
            // A right-swipe message published under this name opens the side menu.
            MessagingCenter.Subscribe<string>("", "ListViewRightSwipeNotificationCenterDetails", async (argumentNotificationCenterDetails) => { await SideMenuClicked(); });
            AttachmentListTappedCommand = new Command<object>(AttachmentListClicked);
            DownloadTappedCommand = new Command<object>(DownloadClicked);
            WebsiteLinksTappedCommand = new Command<WebsiteLinkView>(WebsiteLinkClicked);
        }

        #endregion Constructor(s)

        #region Command / Button Clicked(s)

        private async void DownloadClicked(object obj)
        {
            if (obj != null)
            {
                try
                {
                    // A parameter of another type makes this cast throw, and the catch below shows
                    // that as an error.
                    var selectedAttachment = (BindableAttachmentFileView)obj;
                    // On iOS the button only previews a file that already has a local path. On
                    // other platforms it downloads only items in the Downloadable state and
                    // ignores every other status.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        if (!string.IsNullOrEmpty(selectedAttachment.FilePath))
                        {
                            await HelperMethods.OpenFileForPreview(selectedAttachment.FilePath);
                        }
                    }
                    else if (selectedAttachment.FileStatus == FileStatus.Downloadable)
                    {
                        // The shared download shows the Downloading status at once, and a failed
                        // download is shown and leaves the item to be downloaded again.
                        await HelperMethods.DownloadAttachment(selectedAttachment, this.PageTitle);
                    }
                }
                catch (Exception ex)
                {
                    HelperMethods.DisplayException(ex, this.PageTitle);
                }
            }
        }

        /// <summary>
        /// Null parameters and attachments with no file path are ignored, because only a local path
        /// can be previewed.
        /// </summary>
        private async void AttachmentListClicked(object obj)
        {
            if (obj != null)
            {
                try
                {
                    var selectedAttachment = (BindableAttachmentFileView)obj;
                    if (!string.IsNullOrEmpty(selectedAttachment.FilePath))
                    {
                        await HelperMethods.OpenFileForPreview(selectedAttachment.FilePath);
                    }
                }
                catch (Exception ex)
                {
                    HelperMethods.DisplayException(ex, this.PageTitle);
                }
            }
        }

        /// <summary>
        /// A null link is ignored; otherwise its URL, the page title and HostScreen are passed to
        /// the shared helper.
        /// </summary>
        void WebsiteLinkClicked(WebsiteLinkView sender)
        {
            if (sender != null)
            {
                HelperMethods.OpenWebsiteLinks(sender.Url, this.PageTitle, HostScreen);
            }
        }

        #endregion Command / Button Clicked(s)

    }
}
