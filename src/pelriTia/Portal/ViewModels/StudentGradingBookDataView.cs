namespace pelriTia.Portal.ViewModels
{
    public class StudentGradingBookDataView
    {
    }
}
