/*
 * Carries one agenda item in the form a list or detail page binds to: its type, dates, text,
 * teacher, approval and deletion state, attachments and links. Every property is a plain stored
 * value raised through RaiseAndSetIfChanged, and none is computed from another. Whatever fills the
 * object must keep related values consistent, such as the counts with their lists and the status
 * flags with each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ReactiveUI;
using pelriTia.Common.ViewModels;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaView : BindableViewBase
    {
        string _typeTitle;
        public string TypeTitle
        {
            get => _typeTitle;
            set => this.RaiseAndSetIfChanged(ref _typeTitle, value);
        }

        /// <summary>
        /// Nullable, so an item without a date holds null. The due date and post date below are
        /// kept as already formatted text, not as DateTime values.
        /// </summary>
        DateTime? _agendaDate;
        public DateTime? AgendaDate
        {
            get => _agendaDate;
            set => this.RaiseAndSetIfChanged(ref _agendaDate, value);
        }

        string _title;
        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        string _description;
        public string Description
        {
            get => _description;
            set => this.RaiseAndSetIfChanged(ref _description, value);
        }

        string _agendaDescription;
        public string AgendaDescription
        {
            get => _agendaDescription;
            set => this.RaiseAndSetIfChanged(ref _agendaDescription, value);
        }

        /// <summary>
        /// The time is kept as text, so it is shown as given and cannot be compared or sorted as a
        /// time.
        /// </summary>
        string _agendaTime;
        public string AgendaTime
        {
            get => _agendaTime;
            set => this.RaiseAndSetIfChanged(ref _agendaTime, value);
        }

        string _curriculumName;
        public string CurriculumName
        {
            get => _curriculumName;
            set => this.RaiseAndSetIfChanged(ref _curriculumName, value);
        }

        string _teacherName;
        public string TeacherName
        {
            get => _teacherName;
            set => this.RaiseAndSetIfChanged(ref _teacherName, value);
        }

        string _dueDate;
        public string DueDate
        {
            get => _dueDate;
            set => this.RaiseAndSetIfChanged(ref _dueDate, value);
        }

        string _formatedPostDate;
        public string FormatedPostDate
        {
            get => _formatedPostDate;
            set => this.RaiseAndSetIfChanged(ref _formatedPostDate, value);
        }

        /// <summary>
        /// The colour is kept as a string, and no conversion to a colour happens in this type.
        /// </summary>
        string _workTypeColor;
        public string WorkTypeColor
        {
            get => _workTypeColor;
            set => this.RaiseAndSetIfChanged(ref _workTypeColor, value);
        }

        /// <summary>
        /// ApprovalStatus, IsApproved and IsPending are set independently. Nothing here keeps them
        /// in step, so a caller can leave both flags false or both true.
        /// </summary>
        string _approvalStatus;
        public string ApprovalStatus
        {
            get => _approvalStatus;
            set => this.RaiseAndSetIfChanged(ref _approvalStatus, value);
        }

        bool _isApproved;
        public bool IsApproved
        {
            get => _isApproved;
            set => this.RaiseAndSetIfChanged(ref _isApproved, value);
        }

        bool _isPending;
        public bool IsPending
        {
            get => _isPending;
            set => this.RaiseAndSetIfChanged(ref _isPending, value);
        }

        /// <summary>
        /// The deletion values are separate: DeletedBy stays 0 and DeletedDate stays null until
        /// each is set.
        /// </summary>
        bool _isDeleted;
        public bool IsDeleted
        {
            get => _isDeleted;
            set => this.RaiseAndSetIfChanged(ref _isDeleted, value);
        }

        /// <summary>
        /// Starts false, so the details stay hidden until something sets this.
        /// </summary>
        bool _agendaDetailsVisibility;
        public bool AgendaDetailsVisibility
        {
            get => _agendaDetailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _agendaDetailsVisibility, value);
        }

        /// <summary>
        /// An ObservableCollection, so adding or removing attachments updates a bound list without
        /// the property being replaced.
        /// </summary>
        ObservableCollection<BindableAttachmentFileView> _attachmentList;
        public ObservableCollection<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }

        /// <summary>
        /// A List&lt;T&gt; raises no change events of its own, so a bound view sees new links only
        /// when the whole list is assigned again.
        /// </summary>
        List<WebsiteLinkView> _websiteLinks;
        public List<WebsiteLinkView> WebsiteLinks
        {
            get => _websiteLinks;
            set => this.RaiseAndSetIfChanged(ref _websiteLinks, value);
        }

        int _deletedBy;
        public int DeletedBy
        {
            get => _deletedBy;
            set => this.RaiseAndSetIfChanged(ref _deletedBy, value);
        }

        string _deletedByTeacherName;
        public string DeletedByTeacherName
        {
            get => _deletedByTeacherName;
            set => this.RaiseAndSetIfChanged(ref _deletedByTeacherName, value);
        }

        DateTime? _deletedDate;
        public DateTime? DeletedDate
        {
            get => _deletedDate;
            set => this.RaiseAndSetIfChanged(ref _deletedDate, value);
        }

        int _agendaId;
        public int AgendaId
        {
            get => _agendaId;
            set => this.RaiseAndSetIfChanged(ref _agendaId, value);
        }

        int _agendaTypeId;
        public int AgendaTypeId
        {
            get => _agendaTypeId;
            set => this.RaiseAndSetIfChanged(ref _agendaTypeId, value);
        }

        string _assignment;
        public string Assignment
        {
            get => _assignment;
            set => this.RaiseAndSetIfChanged(ref _assignment, value);
        }

        string _agendaBrief;
        public string AgendaBrief
        {
            get => _agendaBrief;
            set => this.RaiseAndSetIfChanged(ref _agendaBrief, value);
        }

        /// <summary>
        /// This count is stored, not computed from AttachmentList, so it must be set together with
        /// the list or it shows a stale number. For example, a list of 3 files with the count left
        /// at 0 still reports 0.
        /// </summary>
        int _attachmentCount;
        public int AttachmentCount
        {
            get => _attachmentCount;
            set => this.RaiseAndSetIfChanged(ref _attachmentCount, value);
        }

        /// <summary>
        /// Like AttachmentCount, this is set separately from WebsiteLinks and not derived from it.
        /// </summary>
        int _websiteLinksCount;
        public int WebsiteLinksCount
        {
            get => _websiteLinksCount;
            set => this.RaiseAndSetIfChanged(ref _websiteLinksCount, value);
        }
    }
}
