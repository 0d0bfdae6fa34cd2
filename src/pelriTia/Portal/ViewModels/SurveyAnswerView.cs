namespace pelriTia.Portal.ViewModels
{
    /// <summary>One offered answer of a survey question, and whether the user chose it.</summary>
    public class SurveyAnswerView
    {
        public int SurveyAnswerId { get; set; }
        public int SurveyQuestionId { get; set; }
        public string AnswerText { get; set; }
        public bool IsSelected { get; set; }
    }
}
