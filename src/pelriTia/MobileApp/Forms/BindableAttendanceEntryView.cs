using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAttendanceEntryView : BindableViewBase
    {
        int? _attendanceCommentId;
        public int? AttendanceCommentId
        {
            get => _attendanceCommentId;
            set => this.RaiseAndSetIfChanged(ref _attendanceCommentId, value);
        }

        string _lateTime;
        public string LateTime
        {
            get => _lateTime;
            set => this.RaiseAndSetIfChanged(ref _lateTime, value);
        }

        string _leaveEarlyTime;
        public string LeaveEarlyTime
        {
            get => _leaveEarlyTime;
            set => this.RaiseAndSetIfChanged(ref _leaveEarlyTime, value);
        }
    }
}
