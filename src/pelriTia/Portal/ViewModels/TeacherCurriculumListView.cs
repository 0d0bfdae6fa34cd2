namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A teacher of the child with the courses taught, and the appointment settings to book by.
    /// </summary>
    public class TeacherCurriculumListView
    {
        public int TeacherId { get; set; }
        public string TeacherName { get; set; }
        public string StudentCourses { get; set; }
        public bool IsHeadOfSection { get; set; }
        public int AppointmentSettingsId { get; set; }
    }
}
