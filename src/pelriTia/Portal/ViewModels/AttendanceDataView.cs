/*
 * Holds a child's attendance totals: working days so far and days present.
 */
namespace pelriTia.Portal.ViewModels
{
    public class AttendanceDataView
    {
        public int TotalWorkingDaysCurrentDate { get; set; }
        public int PresentDaysCount { get; set; }
    }
}
