/*
 * Shows a complaint that ComplaintsForm passes in, exposing the complaint and its attachments for
 * binding. Previewing an attachment opens its file path in the app's web page through
 * HelperMethods.OpenWebsiteLinks with the host screen. Downloading passes the attachment and this
 * page's title to HelperMethods.DownloadAttachment.
 */
using System.Collections.Generic;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One complaint: its category, state, message with the replies, date and attachments; an
    /// attachment opens in the app's web page.
    /// </summary>
    public class ComplaintsDetailForm : ViewModelBase
    {
        #region Public property

        public ICommand PreviewIconTappedCommand { get; set; }
        public ICommand DownloadTappedCommand { get; set; }

        BindableComplaintView _selectedComplaint;
        public BindableComplaintView SelectedComplaint
        {
            get => _selectedComplaint;
            set => this.RaiseAndSetIfChanged(ref _selectedComplaint, value);
        }

        IList<BindableAttachmentFileView> _attachmentList;
        public IList<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }
        #endregion

        #region Constructors

        public ComplaintsDetailForm(BindableComplaintView complaint, IScreen hostscreen = null) : base(hostscreen)
        {
            SelectedComplaint = complaint;
            // Only the reference is assigned, so this list and the complaint's Attachments are the
            // same list object.
            AttachmentList = complaint.Attachments;
            PreviewIconTappedCommand = new Command<BindableAttachmentFileView>(OpenAttachment);
            DownloadTappedCommand = new Command<BindableAttachmentFileView>(async attachment => await HelperMethods.DownloadAttachment(attachment, PageTitle));
        }
        #endregion

        #region Private methods

        void OpenAttachment(BindableAttachmentFileView attachment)
        {
            // A null attachment, or one with no file path, is ignored, so nothing opens.
            if (!string.IsNullOrEmpty(attachment?.FilePath))
                HelperMethods.OpenWebsiteLinks(attachment.FilePath, attachment.DisplayName, HostScreen);
        }
        #endregion
    }
}
