using System.Collections.Generic;
using pelriTia.Portal.ViewModels;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A group of the teacher appointment list: the teacher (its header) and the appointments
    /// booked with that teacher.
    /// </summary>
    public class TeacherAppointmentGroup : List<AppointmentBookingView>
    {
        public TeacherAppointmentGroup(TeacherCurriculumListView teacher, IEnumerable<AppointmentBookingView> appointments) : base(appointments)
        {
            Teacher = teacher;
        }

        public TeacherCurriculumListView Teacher { get; }
        public string TeacherName => Teacher.TeacherName;
        public string StudentCourses => Teacher.StudentCourses;
        public bool IsHeadOfSection => Teacher.IsHeadOfSection;
    }
}
