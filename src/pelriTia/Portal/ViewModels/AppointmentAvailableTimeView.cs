namespace pelriTia.Portal.ViewModels
{
    public class AppointmentAvailableTimeView
    {
    }
}
