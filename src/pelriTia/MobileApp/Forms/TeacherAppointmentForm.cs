namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Typed form for the teacher appointment page; it adds no members to Form.
    /// </summary>
    public class TeacherAppointmentForm : Form
    {
        public TeacherAppointmentForm()
        {
        }
    }

}
