namespace pelriTia.Portal.ViewModels
{
    public class ExamFiles
    {
    }
}
