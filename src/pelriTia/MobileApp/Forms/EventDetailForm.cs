/*
 * Shows one event chosen on the events list. The caller sets SelectedEvent after construction.
 * That setter also copies the event's attachments into AttachmentList and sizes the attachment and
 * link lists from their counts. Tapping an attachment or a link opens it through
 * HelperMethods.OpenWebsiteLinks with this page's HostScreen. The download command hands the
 * attachment to HelperMethods.DownloadAttachment.
 */
using System.Collections.Generic;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One event or holiday with its text, attachments and links; attachments and links open in
    /// the app's web page, the download icon saves the attachment on the device.
    /// </summary>
    public class EventDetailForm : ViewModelBase
    {
        #region Variable(s)

        // The height of one row of the attachment and link lists, which are as tall as their rows.
        private const int ListRowHeight = 40;

        /// <summary>
        /// Starts as an empty event so bindings have an object; the initializer skips the setter,
        /// so the lists keep their defaults.
        /// </summary>
        private BindableCalendarView _selectedEvent = new BindableCalendarView();
        private IList<BindableAttachmentFileView> _attachmentList = new List<BindableAttachmentFileView>();
        private int _attachmentListViewHeight;
        private int _linkListViewHeight;
        private WebsiteLinkView _currentWebsiteLink;

        #endregion Variable(s)

        #region Command(s)

        public ICommand DownloadTappedCommand { get; set; }

        public ICommand PreviewIconTappedCommand { get; set; }

        public ICommand WebsiteLinksTappedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public BindableCalendarView SelectedEvent
        {
            get { return _selectedEvent; }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedEvent, value);
                // A null event or a null list gives an empty list, so Count below always works.
                AttachmentList = value?.AttachmentList ?? new List<BindableAttachmentFileView>();
                // Three attachments at 40 each make the list 120 tall.
                AttachmentListViewHeight = AttachmentList.Count * ListRowHeight;
                // The link height comes from WebsiteLinksCount, and a null event gives 0.
                LinkListViewHeight = (value?.WebsiteLinksCount ?? 0) * ListRowHeight;
            }
        }

        public IList<BindableAttachmentFileView> AttachmentList
        {
            get { return _attachmentList; }
            set { this.RaiseAndSetIfChanged(ref _attachmentList, value); }
        }

        public int AttachmentListViewHeight
        {
            get { return _attachmentListViewHeight; }
            set { this.RaiseAndSetIfChanged(ref _attachmentListViewHeight, value); }
        }

        public int LinkListViewHeight
        {
            get { return _linkListViewHeight; }
            set { this.RaiseAndSetIfChanged(ref _linkListViewHeight, value); }
        }

        public WebsiteLinkView CurrentWebsiteLink
        {
            get { return _currentWebsiteLink; }
            set { this.RaiseAndSetIfChanged(ref _currentWebsiteLink, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public EventDetailForm(IScreen hostscreen = null) : base(hostscreen)
        {
            DownloadTappedCommand = new Command<BindableAttachmentFileView>(async attachment => await HelperMethods.DownloadAttachment(attachment, PageTitle));
            PreviewIconTappedCommand = new Command<BindableAttachmentFileView>(AttachmentClicked);
            WebsiteLinksTappedCommand = new Command<WebsiteLinkView>(WebsiteLinkClicked);
        }

        #endregion Constructor(s)

        #region Command / Button Clicked(s)

        private void AttachmentClicked(BindableAttachmentFileView attachment)
        {
            // An attachment without a FilePath is ignored, since there is nothing to open.
            if (attachment != null && !string.IsNullOrEmpty(attachment.FilePath))
            {
                // The file opens by its FilePath, with DisplayName as the page title.
                HelperMethods.OpenWebsiteLinks(attachment.FilePath, attachment.DisplayName, HostScreen);
            }
        }

        private void WebsiteLinkClicked(WebsiteLinkView link)
        {
            if (link != null)
            {
                HelperMethods.OpenWebsiteLinks(link.Url, link.Title, HostScreen);
                // Clearing the selection lets the same link be tapped again.
                CurrentWebsiteLink = null;
            }
        }

        #endregion Command / Button Clicked(s)
    }
}
