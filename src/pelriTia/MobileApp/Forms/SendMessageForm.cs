/*
 * Builds and sends a new message from the portal's recipient list. The constructor wires the
 * commands and subscribes SearchText, so every change rebuilds FromList from the fetched
 * _recipients. It then starts the recipient fetch without waiting for it; when the fetch ends,
 * SearchText is set to empty, which fills FromList with everyone. A tap on a FromList item copies
 * it into RecipientList. SendMessage reads RecipientList, Subject, MessageText and AttachmentList
 * to post one request; on success it puts the message at the top of the CommunicationForm it was
 * given and the router goes back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using Plugin.Media;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A new message: recipients picked from the portal's list (narrowed by the search text),
    /// subject, message and attachments. Empty fields are refused before any request; a sent
    /// message shows the portal's answer and goes to the top of the communication list.
    /// </summary>
    public class SendMessageForm : ViewModelBase
    {
        #region Public property

        public ICommand FromListTappedCommand { get; set; }
        public ICommand DeleteRecipientCommand { get; set; }
        public ICommand AttachmentClickCommand { get; set; }
        public ICommand DeleteAttachmentClickCommand { get; set; }
        public ICommand SendMessageCommand { get; set; }

        public ObservableCollection<PickListItem> RecipientList { get; } = new ObservableCollection<PickListItem>();
        public ObservableCollection<BindableAttachmentFileView> AttachmentList { get; } = new ObservableCollection<BindableAttachmentFileView>();

        List<PickListItem> _fromList;
        public List<PickListItem> FromList
        {
            get => _fromList;
            set => this.RaiseAndSetIfChanged(ref _fromList, value);
        }

        string _searchText;
        public string SearchText
        {
            get => _searchText;
            set => this.RaiseAndSetIfChanged(ref _searchText, value);
        }

        string _subject;
        public string Subject
        {
            get => _subject;
            set => this.RaiseAndSetIfChanged(ref _subject, value);
        }

        string _messageText;
        public string MessageText
        {
            get => _messageText;
            set => this.RaiseAndSetIfChanged(ref _messageText, value);
        }
        #endregion

        readonly CommunicationForm _communicationForm;
        /// <summary>
        /// Starts empty, so the first filter pass, which WhenAnyValue runs with the initial null
        /// SearchText, gives an empty FromList.
        /// </summary>
        List<PickListItem> _recipients = new List<PickListItem>();

        #region Constructors

        public SendMessageForm(CommunicationForm communicationForm, IScreen hostscreen = null) : base(hostscreen)
        {
            _communicationForm = communicationForm;
            PageTitle = TextResource.NewMessageText;
            BackVisible = true;
            FromListTappedCommand = new Command(FromListTapped);
            DeleteRecipientCommand = new Command(obj => RecipientList.Remove(obj as PickListItem));
            AttachmentClickCommand = new Command(async () => await PickAttachment());
            DeleteAttachmentClickCommand = new Command(obj => AttachmentList.Remove(obj as BindableAttachmentFileView));
            SendMessageCommand = new Command(async () => await SendMessage());
            // WhenAnyValue fires at once with the current value and again on every change. A blank
            // text keeps everyone; otherwise a recipient stays when its ItemName contains the
            // trimmed text, ignoring case, e.g. " ann " keeps "Joanne".
            this.WhenAnyValue(x => x.SearchText).Subscribe(text => FromList = _recipients
                .Where(r => string.IsNullOrWhiteSpace(text) || r.ItemName.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToList());
            // Not awaited: the constructor returns before the list arrives, and FromList fills
            // when GetRecipients sets SearchText.
            GetRecipients();
        }
        #endregion

        #region Private methods

        async void GetRecipients()
        {
            try
            {
                // The ?? keeps _recipients non-null when the portal sends nothing, so the filter's
                // Where never runs on null.
                _recipients = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.CommunicationRecipientsApiUrl,
                    AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
                // On first load SearchText is still null, so setting it to empty counts as a
                // change and reruns the filter over the new list.
                SearchText = string.Empty;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        void FromListTapped(object obj)
        {
            // A recipient already in RecipientList isn't added twice; the search text is cleared
            // either way, so the full list shows again.
            if (obj is PickListItem recipient && !RecipientList.Contains(recipient))
                RecipientList.Add(recipient);
            SearchText = string.Empty;
            MessagingCenter.Send(string.Empty, "SearchUnfocus");
        }

        async Task PickAttachment()
        {
            // Only photos can be picked; a null result adds nothing.
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
                AttachmentList.Add(new BindableAttachmentFileView { FileName = Path.GetFileName(file.Path), FileDevicePath = file.Path });
        }

        async Task SendMessage()
        {
            try
            {
                // Checks in this order and reports only the first missing field: with no
                // recipients and an empty subject, only the recipient message shows.
                string required = RecipientList.Count == 0 ? TextResource.RecipientRequiredText
                    : string.IsNullOrWhiteSpace(Subject) ? TextResource.SubjectRequiredText
                    : string.IsNullOrWhiteSpace(MessageText) ? TextResource.MessageRequiredText : null;
                if (required != null)
                {
                    await HelperMethods.ShowAlert(PageTitle, required);
                    return;
                }

                // Everything goes in the URL. Recipient ids and attachment file names are
                // comma-joined and each part is escaped, e.g. ids 4 and 9 become "4%2C9". Subject
                // and MessageText passed the checks above, so Trim never meets null here.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SendMessageApiUrl,
                    AppSettings.Current.UserRefId, Uri.EscapeDataString(string.Join(",", RecipientList.Select(r => r.ItemId))),
                    Uri.EscapeDataString(Subject.Trim()), Uri.EscapeDataString(MessageText.Trim()),
                    Uri.EscapeDataString(string.Join(",", AttachmentList.Select(a => a.FileName)))), AppSettings.Current.ApiUrl);
                // The portal's message shows whether or not it succeeded; only a success goes on.
                await HelperMethods.ShowAlert(PageTitle, result?.Message);
                if (result == null || !result.Success)
                    return;

                // Puts the sent message at the top of the caller's list, marked read, with the
                // trimmed texts, so it shows without a reload; a null form or list skips this.
                _communicationForm?.BindableCommunicationMessageList?.Insert(0, new BindableCommunicationMessageView
                {
                    SenderName = AppSettings.Current.UserLoginName,
                    ReceiverName = string.Join(", ", RecipientList.Select(r => r.ItemName)),
                    MessageSubject = Subject.Trim(),
                    MessageBrief = MessageText.Trim(),
                    AttachmentCount = AttachmentList.Count,
                    IsRead = true
                });
                // Subscribe is what runs the navigation command.
                HostScreen.Router.NavigateBack.Execute().Subscribe();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
