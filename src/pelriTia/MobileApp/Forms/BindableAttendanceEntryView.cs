/*
 * Holds one student's attendance row for an entry screen: the student, the chosen attendance type,
 * late or leave-early times, an excused flag and a comment that is either picked from a list or
 * typed in. Choosing a comment sets IsOtherComment as a side effect, so the free-text field can be
 * shown only for the "Other" item. Every other property is plain stored state raised through
 * RaiseAndSetIfChanged.
 */
using System;
using System.Collections.Generic;
using pelriTia.Common.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAttendanceEntryView : BindableViewBase
    {
        /// <summary>
        /// Nullable, so an entry with no comment id holds null rather than 0.
        /// </summary>
        int? _attendanceCommentId;
        public int? AttendanceCommentId
        {
            get => _attendanceCommentId;
            set => this.RaiseAndSetIfChanged(ref _attendanceCommentId, value);
        }

        /// <summary>
        /// LateTime and LeaveEarlyTime are strings, while SelectedTime is a TimeSpan, and nothing
        /// here converts between them.
        /// </summary>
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

        string _studentId;
        public string StudentId
        {
            get => _studentId;
            set => this.RaiseAndSetIfChanged(ref _studentId, value);
        }

        string _studentShortName;
        public string StudentShortName
        {
            get => _studentShortName;
            set => this.RaiseAndSetIfChanged(ref _studentShortName, value);
        }

        string _attendanceTypeId;
        public string AttendanceTypeId
        {
            get => _attendanceTypeId;
            set => this.RaiseAndSetIfChanged(ref _attendanceTypeId, value);
        }

        BindableAttendanceTypeView _selectedType;
        public BindableAttendanceTypeView SelectedType
        {
            get => _selectedType;
            set => this.RaiseAndSetIfChanged(ref _selectedType, value);
        }

        /// <summary>
        /// This flag is not set from SelectedType here, so whatever changes the type must also set
        /// it.
        /// </summary>
        bool _isTimeVisible;
        public bool IsTimeVisible
        {
            get => _isTimeVisible;
            set => this.RaiseAndSetIfChanged(ref _isTimeVisible, value);
        }

        TimeSpan _selectedTime;
        public TimeSpan SelectedTime
        {
            get => _selectedTime;
            set => this.RaiseAndSetIfChanged(ref _selectedTime, value);
        }

        bool _isExcused;
        public bool IsExcused
        {
            get => _isExcused;
            set => this.RaiseAndSetIfChanged(ref _isExcused, value);
        }

        List<PickListItem> _attendanceCommentList;
        public List<PickListItem> AttendanceCommentList
        {
            get => _attendanceCommentList;
            set => this.RaiseAndSetIfChanged(ref _attendanceCommentList, value);
        }

        PickListItem _selectedComment;
        /// <summary>The comment chosen from the list; "Other" (id 0) is written in OtherComments.</summary>
        public PickListItem SelectedComment
        {
            get => _selectedComment;
            // The notification for SelectedComment is raised before IsOtherComment is updated, so
            // a handler reacting to the first change still sees the old flag. A null comment, or
            // one whose ItemId is anything other than "0", sets the flag to false. For example,
            // ItemId "3" gives false and "0" gives true.
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedComment, value);
                IsOtherComment = value?.ItemId == "0";
            }
        }

        bool _isOtherComment;
        public bool IsOtherComment
        {
            get => _isOtherComment;
            set => this.RaiseAndSetIfChanged(ref _isOtherComment, value);
        }

        string _otherComments;
        public string OtherComments
        {
            get => _otherComments;
            set => this.RaiseAndSetIfChanged(ref _otherComments, value);
        }
    }
}
