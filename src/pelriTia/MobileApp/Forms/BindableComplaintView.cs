/*
 * Carries one complaint's data for binding in a list or detail view. Each stored value sits behind
 * a setter that calls ReactiveUI's RaiseAndSetIfChanged. That call writes the field and raises a
 * change notice only when the new value differs from the old one. Two display values, the status
 * colour and the formatted date, are computed on each read from StatusColor and CreatedDate. The
 * setters of those two notify only themselves, not the computed values.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A complaint as the portal lists it: its category, child, state, message (with the
    /// school's replies) and attachments.
    /// </summary>
    public class BindableComplaintView : BindableViewBase
    {
        int _complaintId;
        public int ComplaintId
        {
            get => _complaintId;
            set => this.RaiseAndSetIfChanged(ref _complaintId, value);
        }

        string _categoryId;
        public string CategoryId
        {
            get => _categoryId;
            set => this.RaiseAndSetIfChanged(ref _categoryId, value);
        }

        string _categoryName;
        public string CategoryName
        {
            get => _categoryName;
            set => this.RaiseAndSetIfChanged(ref _categoryName, value);
        }

        string _studentId;
        public string StudentId
        {
            get => _studentId;
            set => this.RaiseAndSetIfChanged(ref _studentId, value);
        }

        string _statusName;
        public string StatusName
        {
            get => _statusName;
            set => this.RaiseAndSetIfChanged(ref _statusName, value);
        }

        string _statusColor;
        public string StatusColor
        {
            get => _statusColor;
            set => this.RaiseAndSetIfChanged(ref _statusColor, value);
        }

        /// <summary>
        /// A null or empty StatusColor gives gray; any other text is parsed as hex, so "#FF0000"
        /// gives red.
        /// </summary>
        public Color ComplaintStatusColor => string.IsNullOrEmpty(StatusColor) ? Color.Gray : Color.FromHex(StatusColor);

        string _complaintBrief;
        public string ComplaintBrief
        {
            get => _complaintBrief;
            set => this.RaiseAndSetIfChanged(ref _complaintBrief, value);
        }

        /// <summary>The complaint's message and the replies to it, as HTML.</summary>
        string _descriptionMessage;
        public string DescriptionMessage
        {
            get => _descriptionMessage;
            set => this.RaiseAndSetIfChanged(ref _descriptionMessage, value);
        }

        DateTime? _createdDate;
        public DateTime? CreatedDate
        {
            get => _createdDate;
            set => this.RaiseAndSetIfChanged(ref _createdDate, value);
        }

        /// <summary>
        /// Gives a two-digit day, the abbreviated month name and a four-digit year in the current
        /// culture; a null CreatedDate yields null rather than empty text.
        /// </summary>
        public string FormattedComplaintDate => CreatedDate?.ToString("dd MMM yyyy");

        /// <summary>
        /// Starts as an empty list, so a new complaint binds no attachments instead of null; adding
        /// to the list raises no notice, only assigning a new list does.
        /// </summary>
        List<BindableAttachmentFileView> _attachments = new List<BindableAttachmentFileView>();
        public List<BindableAttachmentFileView> Attachments
        {
            get => _attachments;
            set => this.RaiseAndSetIfChanged(ref _attachments, value);
        }
    }
}
