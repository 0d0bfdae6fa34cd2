namespace pelriTia.Portal.ViewModels
{
    public class AgendaClassStudentView
    {
    }
}
