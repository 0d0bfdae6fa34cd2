/*
 * One student's attendance entry: its type, excuse flag, a comment id or other text, and times.
 */
using System;
using System.Collections.Generic;

namespace pelriTia.Portal.EditModels
{
    public class AttendanceDetailsEdit
    {
        public string StudentId { get; set; }
        public string AttendanceTypeId { get; set; }
        public bool IsExcused { get; set; }
        public int? CommentId { get; set; }
        public string OtherComments { get; set; }
        /// <summary>
        /// Not nullable: when unset it holds DateTime.MinValue, as LeaveEarlyTime does too.
        /// </summary>
        public DateTime LateTime { get; set; }
        public DateTime LeaveEarlyTime { get; set; }
    }
}
