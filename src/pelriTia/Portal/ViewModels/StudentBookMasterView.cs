namespace pelriTia.Portal.ViewModels
{
    public class StudentBookMasterView
    {
    }
}
