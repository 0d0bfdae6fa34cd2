using System.Collections.Generic;
using pelriTia.Common.ViewModels;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>The years and terms for which a child has marks and skills report cards.</summary>
    public class ReportCardActiveTermsView
    {
        public List<ReportCardTermView> MarksReportCardActiveTermsList { get; set; }
        public List<ReportCardTermView> SkillsReportCardActiveTermsList { get; set; }
        public List<PickListItem> AcademicYearList { get; set; }
    }
}
