namespace pelriTia.Portal.ViewModels
{
    public class AgendaView
    {
    }
}
