using System;
using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A message of the communication module as the portal sends it: an inbox or sent message,
    /// a reply in its thread (PostDescription, AddedDate), or a receiver's read status.
    /// </summary>
    public class CommunicationMessageView
    {
        public int MessageId { get; set; }
        public string SenderName { get; set; }
        public string ReceiverName { get; set; }
        public string MessageSubject { get; set; }
        public string MessageBrief { get; set; }
        public string MessageText { get; set; }
        public string SentDateFormatted { get; set; }
        public string PostDescription { get; set; }
        public DateTime AddedDate { get; set; }
        public bool IsRead { get; set; }
        public int MessagesCount { get; set; }
        public int AttachmentCount { get; set; }
        public List<AttachmentFileView> Attachments { get; set; }
        public List<CommunicationMessageView> Replies { get; set; }
        public List<CommunicationMessageView> ReceiverStatusList { get; set; }
    }
}
