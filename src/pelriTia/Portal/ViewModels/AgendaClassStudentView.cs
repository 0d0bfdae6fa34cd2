/*
 * One student of an agenda's class, with whether and when they submitted.
 */
using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class AgendaClassStudentView
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public bool IsSubmitted { get; set; }
        public DateTime? SubmittedDate { get; set; }
        /// <summary>
        /// No initial list: it is null until set, not empty.
        /// </summary>
        public List<StudentSubmissionAttachmentView> AttachmentList { get; set; }
    }
}
