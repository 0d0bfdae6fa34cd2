using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A survey question (type 1 text, 2 one choice, 3 several choices, 4 true or false, 5 a list) with its answers and the user's answer.</summary>
    public class SurveyQuestionAnswerView
    {
        public int SurveyQuestionId { get; set; }
        public string QuestionText { get; set; }
        public int QuestionTypeId { get; set; }
        public bool IsRequiredQuestion { get; set; }
        public string AnswerText { get; set; }
        public bool IsTrue { get; set; }
        public bool IsFalse { get; set; }
        public List<SurveyAnswerView> SurveyAnswerList { get; set; }
    }
}
