/*
 * One child's attendance as entered: its type, an optional chosen comment id or free comments,
 * whether it is excused, and late or leave-early times kept as text.
 */
namespace pelriTia.Portal.ViewModels
{
    public class AttendanceEntryView
    {
        public string StudentId { get; set; }
        public string StudentShortName { get; set; }
        public string AttendanceTypeId { get; set; }
        public int? AttendanceCommentId { get; set; }
        public string OtherComments { get; set; }
        public bool IsExcused { get; set; }
        public string LateTime { get; set; }
        public string LeaveEarlyTime { get; set; }
    }
}
