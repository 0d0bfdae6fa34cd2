/*
 * Carries one weekly agenda group entry for display: title, type colour, grade, curriculum
 * standards, remarks, teacher, the class names it applies to and its deletion state. All values
 * are stored and raised through RaiseAndSetIfChanged. None is computed here, so the code that
 * loads the entry must fill them all.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaWeeklyGroupView : BindableViewBase
    {
        int _agendaId;
        public int AgendaId
        {
            get => _agendaId;
            set => this.RaiseAndSetIfChanged(ref _agendaId, value);
        }

        string _title;
        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        /// <summary>
        /// The colour is kept as a string, and no conversion to a colour happens in this type.
        /// </summary>
        string _agendaTypeColor;
        public string AgendaTypeColor
        {
            get => _agendaTypeColor;
            set => this.RaiseAndSetIfChanged(ref _agendaTypeColor, value);
        }

        string _gradeName;
        public string GradeName
        {
            get => _gradeName;
            set => this.RaiseAndSetIfChanged(ref _gradeName, value);
        }

        string _curriculumStandards;
        public string CurriculumStandards
        {
            get => _curriculumStandards;
            set => this.RaiseAndSetIfChanged(ref _curriculumStandards, value);
        }

        string _remarks;
        public string Remarks
        {
            get => _remarks;
            set => this.RaiseAndSetIfChanged(ref _remarks, value);
        }

        string _teacherName;
        public string TeacherName
        {
            get => _teacherName;
            set => this.RaiseAndSetIfChanged(ref _teacherName, value);
        }

        /// <summary>
        /// The class names arrive as one string rather than a list, so the view shows them exactly
        /// as given.
        /// </summary>
        string _agendaClassNames;
        public string AgendaClassNames
        {
            get => _agendaClassNames;
            set => this.RaiseAndSetIfChanged(ref _agendaClassNames, value);
        }

        /// <summary>
        /// Setting IsDeleted neither clears nor fills the other deletion fields. DeletedBy stays 0
        /// and DeletedDate stays null until each is set separately.
        /// </summary>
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
    }
}
