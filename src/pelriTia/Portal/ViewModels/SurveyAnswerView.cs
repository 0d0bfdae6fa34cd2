namespace pelriTia.Portal.ViewModels
{
    public class SurveyAnswerView
    {
    }
}
