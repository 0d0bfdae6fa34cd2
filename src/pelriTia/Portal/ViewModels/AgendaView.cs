/*
 * One agenda as the portal describes it: dates, texts, teacher, approval and deletion state,
 * attachments and links; AgendaUserView also uses it as a per-type summary that holds only
 * TypeTitle and AgendaPerTypeCount.
 */
using System;
using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    public class AgendaView
    {
        /// <summary>
        /// GetDistinctAgendaTypes groups by this exact string, so titles that differ only in case
        /// become separate types.
        /// </summary>
        public string TypeTitle { get; set; }
        /// <summary>
        /// Filled in those summaries with the number of agendas sharing TypeTitle, e.g. 3 when
        /// three agendas share one title.
        /// </summary>
        public int AgendaPerTypeCount { get; set; }
        public DateTime? AgendaDate { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string AgendaDescription { get; set; }
        public string AgendaTime { get; set; }
        public string CurriculumName { get; set; }
        public string TeacherName { get; set; }
        public string DueDate { get; set; }
        public string FormatedPostDate { get; set; }
        public string WorkTypeColor { get; set; }
        public string ApprovalStatus { get; set; }
        public bool IsApproved { get; set; }
        public bool IsPending { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
        public string DeletedByTeacherName { get; set; }
        public DateTime? DeletedDate { get; set; }
        public List<AttachmentFileView> AttachmentList { get; set; }
        public List<WebsiteLinkView> WebsiteLinks { get; set; }
        public int AgendaId { get; set; }
        public int AgendaTypeId { get; set; }
        public string Assignment { get; set; }
        public string AgendaBrief { get; set; }
        public int AttachmentCount { get; set; }
        public int WebsiteLinksCount { get; set; }
    }
}
