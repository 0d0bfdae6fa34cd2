using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A child's attendance for a term or date range: the totals and each day not present.</summary>
    public class AttendanceResponseViewModel
    {
        public AttendanceDataView AttendanceData { get; set; }
        public List<AttendanceDetailView> AttendanceDetails { get; set; }
    }
}
