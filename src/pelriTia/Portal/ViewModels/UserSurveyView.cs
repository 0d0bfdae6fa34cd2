using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A survey that the portal asks the user to answer, for a child or for the family, with its questions.</summary>
    public class UserSurveyView
    {
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }
        public string SurveyDescription { get; set; }
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public List<SurveyQuestionAnswerView> SurveyQuestionAnswerList { get; set; }
    }
}
