/*
 * Carries one booking as plain display data with no logic: its dates are kept only as already
 * formatted strings, and its state comes as text and a colour.
 */
namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A booked appointment of a child with a teacher, with its state and both sides' comments.
    /// </summary>
    public class AppointmentBookingView
    {
        public int AppointmentBookingId { get; set; }
        public int TeacherId { get; set; }
        public string TeacherName { get; set; }
        public string StudentName { get; set; }
        public string StudentCourses { get; set; }
        public bool IsHeadOfSection { get; set; }
        public string BookingDateTimeFormatted { get; set; }
        public string BookedDateFormatted { get; set; }
        /// <summary>
        /// Three separate strings describe the state; whatever sets them must keep them consistent.
        /// </summary>
        public string AppointmentStatus { get; set; }
        public string StatusText { get; set; }
        public string StatusColor { get; set; }
        public string ParentComments { get; set; }
        public string TeacherComments { get; set; }
        /// <summary>
        /// Paired with ActionButtonText, the label for that action.
        /// </summary>
        public bool IsActionButtonVisible { get; set; }
        public string ActionButtonText { get; set; }
        public bool IsApproved { get; set; }
        public bool IsCompleted { get; set; }
    }
}
