namespace pelriTia.Portal.ViewModels
{
    public class AttendanceEntryView
    {
    }
}
