/*
 * Shows one message and its thread. The constructor copies the header fields from the tapped list
 * item, sets up its commands and starts GetMessageDetails. That method fetches the body,
 * attachments, receivers and replies for MessageId and fills the bindable properties. The reply
 * popup is bound to this same form, so the typed text lands in EditedHtmlContent.
 * SaveEditorCommand posts that text and, on success, closes the popup and loads the details again
 * so the new reply appears.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One message: its text, attachments, receivers and the replies of its thread, loaded from
    /// the portal; the reply icon opens the editor, whose save posts the reply.
    /// </summary>
    public class CommunicationDetailsForm : ViewModelBase
    {
        #region Public property

        public ICommand ReplyIconTappedCommand { get; set; }
        public ICommand SaveEditorCommand { get; set; }
        public ICommand DownloadTappedCommand { get; set; }
        public ICommand PreviewIconTappedCommand { get; set; }
        public ICommand ScreenSizeChangedCommand { get; set; }

        /// <summary>
        /// Set once in the constructor and used in both the details URL and the reply URL.
        /// </summary>
        public int MessageId { get; }
        public string MessageSubject { get; }
        public string SenderName { get; }
        public string ReceiverName { get; }
        public string SentDateFormatted { get; }
        /// <summary>
        /// True only when CommunicationForm opens the message from its sent list.
        /// </summary>
        public bool IsSentMessageDetailsIconVisible { get; }
        public string HtmlEditorTitle => TextResource.ReplyText;

        string _messageText;
        public string MessageText
        {
            get => _messageText;
            set => this.RaiseAndSetIfChanged(ref _messageText, value);
        }

        int _attachmentCount;
        public int AttachmentCount
        {
            get => _attachmentCount;
            set => this.RaiseAndSetIfChanged(ref _attachmentCount, value);
        }

        int _attachmentListViewHeight;
        public int AttachmentListViewHeight
        {
            get => _attachmentListViewHeight;
            set => this.RaiseAndSetIfChanged(ref _attachmentListViewHeight, value);
        }

        // Of the list's own ItemsSource type, so that the page can bind it both ways.
        System.Collections.IEnumerable _attachments;
        public System.Collections.IEnumerable Attachments
        {
            get => _attachments;
            set => this.RaiseAndSetIfChanged(ref _attachments, value);
        }

        List<BindableCommunicationMessageView> _receiverStatusList;
        public List<BindableCommunicationMessageView> ReceiverStatusList
        {
            get => _receiverStatusList;
            set => this.RaiseAndSetIfChanged(ref _receiverStatusList, value);
        }

        List<BindableCommunicationMessageView> _communicationMessageDetails;
        public List<BindableCommunicationMessageView> CommunicationMessageDetails
        {
            get => _communicationMessageDetails;
            set => this.RaiseAndSetIfChanged(ref _communicationMessageDetails, value);
        }

        string _editedHtmlContent;
        public string EditedHtmlContent
        {
            get => _editedHtmlContent;
            set => this.RaiseAndSetIfChanged(ref _editedHtmlContent, value);
        }
        #endregion

        #region Constructors

        public CommunicationDetailsForm(BindableCommunicationMessageView message, bool isSentMessage, IScreen hostscreen = null) : base(hostscreen)
        {
            // The header values come from the tapped item, so the page can show them before the
            // details request returns.
            PageTitle = message.MessageSubject;
            MessageId = message.MessageId;
            MessageSubject = message.MessageSubject;
            SenderName = message.SenderName;
            ReceiverName = message.ReceiverName;
            SentDateFormatted = message.SentDateFormatted;
            IsSentMessageDetailsIconVisible = isSentMessage;
            // The popup's BindingContext is this form, so its editor and save button bind to
            // EditedHtmlContent and SaveEditorCommand on this form.
            ReplyIconTappedCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new EditHtmlContentPopup { BindingContext = this }, true));
            SaveEditorCommand = new Command(async () => await SaveReply());
            DownloadTappedCommand = new Command(async obj => await HelperMethods.DownloadAttachment(obj as BindableAttachmentFileView, PageTitle));
            PreviewIconTappedCommand = new Command(async obj => await HelperMethods.OpenAttachment(obj as BindableAttachmentFileView, PageTitle));
            // Recomputes the height from the last known count when the page reports a size change;
            // for example, 3 attachments give 120.
            ScreenSizeChangedCommand = new Command(() => AttachmentListViewHeight = AttachmentCount * 40);
            // This call is not awaited. The constructor returns at once, the properties fill in
            // when the response arrives, and the method shows its own errors.
            GetMessageDetails();
        }
        #endregion

        #region Private methods

        async void GetMessageDetails()
        {
            try
            {
                var result = await ApiHelper.GetObject<CommunicationMessageView>(string.Format(TextResource.CommunicationMessageDetailsApiUrl,
                    MessageId, AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response leaves the earlier values in place, so after a reply the
                // previous thread stays on screen.
                if (result == null)
                    return;
                MessageText = result.MessageText;
                // Missing collections are replaced by empty lists before mapping, so the bindings
                // get empty lists rather than null.
                var attachments = Mapper.Map<List<BindableAttachmentFileView>>(result.Attachments ?? new List<Common.ViewModels.AttachmentFileView>());
                Attachments = attachments;
                AttachmentCount = attachments.Count;
                // Each row is 40 units, so 2 attachments give 80. The same formula runs again in
                // ScreenSizeChangedCommand.
                AttachmentListViewHeight = AttachmentCount * 40;
                ReceiverStatusList = Mapper.Map<List<BindableCommunicationMessageView>>(result.ReceiverStatusList ?? new List<CommunicationMessageView>());
                CommunicationMessageDetails = Mapper.Map<List<BindableCommunicationMessageView>>(result.Replies ?? new List<CommunicationMessageView>());
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>Posts the reply typed in the editor; an empty reply is refused before any request.</summary>
        async Task SaveReply()
        {
            try
            {
                // Text that is only whitespace counts as empty: the alert is shown and no request
                // is sent.
                if (string.IsNullOrWhiteSpace(EditedHtmlContent))
                {
                    await HelperMethods.ShowAlert(HtmlEditorTitle, TextResource.MessageRequiredText);
                    return;
                }

                // The trimmed reply is placed in the URL after Uri.EscapeDataString. For example,
                // a space becomes %20, and an & cannot split the query string.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.CommunicationReplyApiUrl,
                    MessageId, AppSettings.Current.UserRefId, Uri.EscapeDataString(EditedHtmlContent.Trim())), AppSettings.Current.ApiUrl);
                // The portal's message is shown before the success check, so a refused reply is
                // also reported to the user.
                await HelperMethods.ShowAlert(HtmlEditorTitle, result?.Message);
                if (result == null || !result.Success)
                    return;

                // Clearing the text first makes the editor open empty next time. The reload after
                // closing the popup brings in the new reply.
                EditedHtmlContent = string.Empty;
                await PopupNavigation.Instance.PopAsync(true);
                GetMessageDetails();
            }
            catch (Exception ex)
            {
                // Errors are shown under the editor's title, because they come from the reply
                // step.
                await HelperMethods.DisplayException(ex, HtmlEditorTitle);
            }
        }
        #endregion
    }
}
