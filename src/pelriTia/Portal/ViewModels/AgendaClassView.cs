namespace pelriTia.Portal.ViewModels
{
    public class AgendaClassView
    {
    }
}
