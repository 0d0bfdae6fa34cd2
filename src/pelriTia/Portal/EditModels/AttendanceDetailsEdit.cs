using System;
using System.Collections.Generic;

namespace pelriTia.Portal.EditModels
{
    public class AttendanceDetailsEdit
    {
        public int? CommentId { get; set; }
        public DateTime LateTime { get; set; }
        public DateTime LeaveEarlyTime { get; set; }
    }
}
