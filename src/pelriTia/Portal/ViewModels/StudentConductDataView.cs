using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A child's conduct for a period: the points of each kind and the records.</summary>
    public class StudentConductDataView
    {
        public List<ConductSummaryView> ConductSummaries { get; set; } = new List<ConductSummaryView>();
        public List<StudentConductView> StudentConducts { get; set; } = new List<StudentConductView>();
    }
}
