namespace pelriTia.Portal.EditModels
{
    public class AgendaWeeklyGroupEdit
    {
    }
}
