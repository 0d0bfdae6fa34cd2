namespace pelriTia.Portal.ViewModels
{
    public class CalendarView
    {
    }
}
