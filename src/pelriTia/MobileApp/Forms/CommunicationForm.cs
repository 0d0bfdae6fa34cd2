/*
 * Lists the user's messages of one kind, inbox or sent. GetMessages fetches them when the form is
 * built and again whenever the type popup changes the kind. Tapping a message marks it read and
 * opens CommunicationDetailsForm, telling it whether the message came from the sent list. The
 * attachment icon shows that message's attachments in a popup bound to this form, whose download
 * and open commands act on one attachment. The compose command passes this form to
 * SendMessageForm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The communication page: the logged-in user's inbox (or sent messages) from the portal. A
    /// tapped message opens in CommunicationDetailsForm; the compose button opens SendMessageForm.
    /// </summary>
    public class CommunicationForm : ViewModelBase
    {
        #region Public property

        public ICommand ListTappedCommand { get; set; }
        public ICommand ComposeMessageCommand { get; set; }
        public ICommand AttachmentClickCommand { get; set; }
        public ICommand MessageTypeSelectedCommand { get; set; }
        public ICommand DownloadTappedCommand { get; set; }
        public ICommand AttachmentListTappedCommand { get; set; }

        ObservableCollection<BindableCommunicationMessageView> _bindableCommunicationMessageList;
        public ObservableCollection<BindableCommunicationMessageView> BindableCommunicationMessageList
        {
            get => _bindableCommunicationMessageList;
            set => this.RaiseAndSetIfChanged(ref _bindableCommunicationMessageList, value);
        }

        BindableCommunicationMessageView _selectedMessage;
        public BindableCommunicationMessageView SelectedMessage
        {
            get => _selectedMessage;
            set => this.RaiseAndSetIfChanged(ref _selectedMessage, value);
        }

        List<BindableAttachmentFileView> _selectedAttachmentList;
        public List<BindableAttachmentFileView> SelectedAttachmentList
        {
            get => _selectedAttachmentList;
            set => this.RaiseAndSetIfChanged(ref _selectedAttachmentList, value);
        }

        bool _isNoMessage;
        public bool IsNoMessage
        {
            get => _isNoMessage;
            set => this.RaiseAndSetIfChanged(ref _isNoMessage, value);
        }

        string _noDataFound;
        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }

        /// <summary>"inbox" or "sent".</summary>
        public string MessageType { get; set; } = "inbox";
        #endregion

        #region Constructors

        public CommunicationForm(IScreen hostscreen = null) : base(hostscreen)
        {
            ListTappedCommand = new Command(ListTapped);
            ComposeMessageCommand = new Command(() => HostScreen.Router.Navigate.Execute(new SendMessageForm(this)).Subscribe());
            AttachmentClickCommand = new Command(AttachmentClicked);
            MessageTypeSelectedCommand = new Command(MessageTypeSelected);
            DownloadTappedCommand = new Command(async obj => await HelperMethods.DownloadAttachment(obj as BindableAttachmentFileView, PageTitle));
            AttachmentListTappedCommand = new Command(async obj => await HelperMethods.OpenAttachment(obj as BindableAttachmentFileView, PageTitle));
            GetMessages();
        }
        #endregion

        #region Public methods

        /// <summary>Loads the messages of MessageType for the logged-in user.</summary>
        public async void GetMessages()
        {
            try
            {
                var result = await ApiHelper.GetObject<List<CommunicationMessageView>>(string.Format(TextResource.CommunicationMessagesApiUrl,
                    AppSettings.Current.UserRefId, MessageType), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response becomes an empty list. The collection is replaced rather than
                // refilled, so the page binds to the new instance.
                BindableCommunicationMessageList = new ObservableCollection<BindableCommunicationMessageView>(
                    Mapper.Map<List<BindableCommunicationMessageView>>(result ?? new List<CommunicationMessageView>()));
                // The empty-list text is set only when there are no messages and is cleared
                // otherwise. For example, switching from an empty inbox to a sent list with
                // messages hides it.
                IsNoMessage = BindableCommunicationMessageList.Count == 0;
                NoDataFound = IsNoMessage ? TextResource.NoMessageFoundText : string.Empty;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion

        #region Private methods

        void ListTapped(object obj)
        {
            // A parameter that is not a message, including null, is ignored.
            if (!(obj is BindableCommunicationMessageView message))
                return;
            // The message is marked read here before the page opens, so the list shows it as read
            // on return without a reload.
            message.IsRead = true;
            // Removing the selection means a second tap on the same row still counts as a tap.
            SelectedMessage = null;
            HostScreen.Router.Navigate.Execute(new CommunicationDetailsForm(message, MessageType == "sent")).Subscribe();
        }

        async void AttachmentClicked(object obj)
        {
            // A parameter that is not a message gives the popup a null list.
            SelectedAttachmentList = (obj as BindableCommunicationMessageView)?.Attachments;
            await PopupNavigation.Instance.PushAsync(new AttachmentListPopup { BindingContext = this }, true);
        }

        async void MessageTypeSelected(object obj)
        {
            // The type popup is closed first, and then the title and list follow the new type.
            // "sent" gives SentText; any other value gives InboxText.
            await PopupNavigation.Instance.PopAsync(true);
            MessageType = obj as string;
            PageTitle = MessageType == "sent" ? TextResource.SentText : TextResource.InboxText;
            GetMessages();
        }
        #endregion
    }
}
