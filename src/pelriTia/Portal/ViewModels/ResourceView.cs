/*
 * A learning resource: id, title, body, date, the user who posted it, its course id and name, the
 * term id as text, a status and attached files.
 */
using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class ResourceView
    {
        public int ResourceId { get; set; }
        public string Title { get; set; }
        public string Data { get; set; }
        public DateTime ResourceDate { get; set; }
        public string UserName { get; set; }
        public string CurriculumId { get; set; }
        public string CurriculumName { get; set; }
        public string TermId { get; set; }
        public string Status { get; set; }
        public List<ResourceAttachmentView> AttachmentFileList { get; set; }
    }
}
