using System;
using System.Collections.ObjectModel;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaView : BindableViewBase
    {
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

        string _typeTitle;
        public string TypeTitle
        {
            get => _typeTitle;
            set => this.RaiseAndSetIfChanged(ref _typeTitle, value);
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

        DateTime? _agendaDate;
        public DateTime? AgendaDate
        {
            get => _agendaDate;
            set => this.RaiseAndSetIfChanged(ref _agendaDate, value);
        }

        DateTime? _dueDate;
        public DateTime? DueDate
        {
            get => _dueDate;
            set => this.RaiseAndSetIfChanged(ref _dueDate, value);
        }

        int _attachmentCount;
        public int AttachmentCount
        {
            get => _attachmentCount;
            set => this.RaiseAndSetIfChanged(ref _attachmentCount, value);
        }

        int _websiteLinksCount;
        public int WebsiteLinksCount
        {
            get => _websiteLinksCount;
            set => this.RaiseAndSetIfChanged(ref _websiteLinksCount, value);
        }

        ObservableCollection<string> _websiteLinks;
        public ObservableCollection<string> WebsiteLinks
        {
            get => _websiteLinks;
            set => this.RaiseAndSetIfChanged(ref _websiteLinks, value);
        }

        ObservableCollection<BindableAttachmentFileView> _attachmentList;
        public ObservableCollection<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }

        bool _isDeleted;
        public bool IsDeleted
        {
            get => _isDeleted;
            set => this.RaiseAndSetIfChanged(ref _isDeleted, value);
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

        bool _agendaDetailsVisibility;
        public bool AgendaDetailsVisibility
        {
            get => _agendaDetailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _agendaDetailsVisibility, value);
        }
    }
}
