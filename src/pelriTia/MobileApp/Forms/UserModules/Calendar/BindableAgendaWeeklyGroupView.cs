using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.Calendar
{
    public class BindableAgendaWeeklyGroupView : BindableViewBase
    {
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
