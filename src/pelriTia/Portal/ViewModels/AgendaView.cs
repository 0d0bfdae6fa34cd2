using System;
using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    public class AgendaView
    {
        public int AgendaId { get; set; }
        public int AgendaTypeId { get; set; }
        public string TypeTitle { get; set; }
        public string Assignment { get; set; }
        public string AgendaBrief { get; set; }
        public string CurriculumName { get; set; }
        public string TeacherName { get; set; }
        public DateTime? AgendaDate { get; set; }
        public DateTime? DueDate { get; set; }
        public int AttachmentCount { get; set; }
        public int WebsiteLinksCount { get; set; }
        public List<string> WebsiteLinks { get; set; }
        public List<AttachmentFileView> AttachmentList { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
        public string DeletedByTeacherName { get; set; }
        public DateTime? DeletedDate { get; set; }
    }
}
