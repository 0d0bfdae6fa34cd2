using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>The terms for which a child has marks and skills report cards.</summary>
    public class ReportCardActiveTermsView
    {
        public List<ReportCardTermView> MarksReportCardActiveTermsList { get; set; }
        public List<ReportCardTermView> SkillsReportCardActiveTermsList { get; set; }
    }
}
