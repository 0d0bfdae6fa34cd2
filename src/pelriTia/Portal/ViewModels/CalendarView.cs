using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// One of the school's events or holidays, as the portal lists them for a date range.
    /// </summary>
    public class CalendarView
    {
        public string EventName { get; set; }
        public string EventDescription { get; set; }
        public string EventBrief { get; set; }
        public string EventText { get; set; }
        public string EventCategoryName { get; set; }
        public string EventCategoryColor { get; set; }
        public string EventDatePeriod { get; set; }
        public List<AttachmentFileView> AttachmentList { get; set; }
        public List<WebsiteLinkView> WebsiteLinks { get; set; }
    }
}
