/*
 * Holds the editable fields of one weekly agenda group entry: its ids, title, remarks and optional
 * date. Each field raises a ReactiveUI change notification only when the new value differs.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaWeeklyGroupEdit : BindableViewBase
    {
        /// <summary>
        /// The ids are plain ints that default to 0, so an unset AgendaId, AgendaTypeId or ClassId
        /// reads as 0.
        /// </summary>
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

        int _classId;
        public int ClassId
        {
            get => _classId;
            set => this.RaiseAndSetIfChanged(ref _classId, value);
        }

        string _title;
        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        string _remarks;
        public string Remarks
        {
            get => _remarks;
            set => this.RaiseAndSetIfChanged(ref _remarks, value);
        }

        DateTime? _agendaDate;
        public DateTime? AgendaDate
        {
            get => _agendaDate;
            set => this.RaiseAndSetIfChanged(ref _agendaDate, value);
        }
    }
}
