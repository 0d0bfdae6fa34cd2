/*
 * Holds one message for binding: ids, sender and receiver, subject, brief and full text, formatted
 * sent date, added date, read flag, counts, attachments, replies and per-receiver status. Replies
 * and ReceiverStatusList hold more instances of this same type, so one message can carry nested
 * messages below it. All properties are stored values raised through RaiseAndSetIfChanged.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableCommunicationMessageView : BindableViewBase
    {
        int _messageId;
        public int MessageId
        {
            get => _messageId;
            set => this.RaiseAndSetIfChanged(ref _messageId, value);
        }

        string _senderName;
        public string SenderName
        {
            get => _senderName;
            set => this.RaiseAndSetIfChanged(ref _senderName, value);
        }

        string _receiverName;
        public string ReceiverName
        {
            get => _receiverName;
            set => this.RaiseAndSetIfChanged(ref _receiverName, value);
        }

        string _messageSubject;
        public string MessageSubject
        {
            get => _messageSubject;
            set => this.RaiseAndSetIfChanged(ref _messageSubject, value);
        }

        string _messageBrief;
        public string MessageBrief
        {
            get => _messageBrief;
            set => this.RaiseAndSetIfChanged(ref _messageBrief, value);
        }

        string _messageText;
        public string MessageText
        {
            get => _messageText;
            set => this.RaiseAndSetIfChanged(ref _messageText, value);
        }

        /// <summary>
        /// SentDateFormatted is ready-made text kept apart from AddedDate, and nothing here derives
        /// one from the other.
        /// </summary>
        string _sentDateFormatted;
        public string SentDateFormatted
        {
            get => _sentDateFormatted;
            set => this.RaiseAndSetIfChanged(ref _sentDateFormatted, value);
        }

        string _postDescription;
        public string PostDescription
        {
            get => _postDescription;
            set => this.RaiseAndSetIfChanged(ref _postDescription, value);
        }

        DateTime _addedDate;
        public DateTime AddedDate
        {
            get => _addedDate;
            set => this.RaiseAndSetIfChanged(ref _addedDate, value);
        }

        bool _isRead;
        public bool IsRead
        {
            get => _isRead;
            set => this.RaiseAndSetIfChanged(ref _isRead, value);
        }

        /// <summary>
        /// MessagesCount and AttachmentCount are stored, not counted from Replies or Attachments,
        /// so each keeps whatever was last assigned. For instance, two replies with MessagesCount
        /// left at 0 still show 0.
        /// </summary>
        int _messagesCount;
        public int MessagesCount
        {
            get => _messagesCount;
            set => this.RaiseAndSetIfChanged(ref _messagesCount, value);
        }

        int _attachmentCount;
        public int AttachmentCount
        {
            get => _attachmentCount;
            set => this.RaiseAndSetIfChanged(ref _attachmentCount, value);
        }

        /// <summary>
        /// These lists are List&lt;T&gt;, which raises no change events. The view learns of new
        /// attachments, replies or statuses only when a whole list is assigned again.
        /// </summary>
        List<BindableAttachmentFileView> _attachments;
        public List<BindableAttachmentFileView> Attachments
        {
            get => _attachments;
            set => this.RaiseAndSetIfChanged(ref _attachments, value);
        }

        List<BindableCommunicationMessageView> _replies;
        public List<BindableCommunicationMessageView> Replies
        {
            get => _replies;
            set => this.RaiseAndSetIfChanged(ref _replies, value);
        }

        /// <summary>
        /// Each receiver's status entry uses the message type itself, and which fields an entry
        /// fills depends on the code that builds it.
        /// </summary>
        List<BindableCommunicationMessageView> _receiverStatusList;
        public List<BindableCommunicationMessageView> ReceiverStatusList
        {
            get => _receiverStatusList;
            set => this.RaiseAndSetIfChanged(ref _receiverStatusList, value);
        }
    }
}
