/*
 * One attendance record of a child: its type id and name, the period, the date, whether the
 * absence was excused, and comments.
 */
using System;

namespace pelriTia.Portal.ViewModels
{
    public class AttendanceDetailView
    {
        public string AttendanceTypeId { get; set; }
        public string AttendanceType { get; set; }
        public string PeriodName { get; set; }
        public DateTime AttendanceDate { get; set; }
        /// <summary>
        /// Formats AttendanceDate as two-digit day, abbreviated month name and four-digit year,
        /// using the current culture's month names.
        /// </summary>
        public string AttendanceDateFormatted => AttendanceDate.ToString("dd MMM yyyy");
        public bool IsExcused { get; set; }
        public string Comments { get; set; }
    }
}
