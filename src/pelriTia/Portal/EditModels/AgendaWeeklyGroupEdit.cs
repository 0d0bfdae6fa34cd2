/*
 * The editable fields of one agenda for a class; AgendaDate is nullable, so an agenda may carry no
 * date.
 */
using System;

namespace pelriTia.Portal.EditModels
{
    public class AgendaWeeklyGroupEdit
    {
        public int AgendaId { get; set; }
        public int AgendaTypeId { get; set; }
        public int ClassId { get; set; }
        public string Title { get; set; }
        public string Remarks { get; set; }
        public DateTime? AgendaDate { get; set; }
    }
}
