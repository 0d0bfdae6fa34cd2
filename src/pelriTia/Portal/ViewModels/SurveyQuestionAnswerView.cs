using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class SurveyQuestionAnswerView
    {
        public List<SurveyAnswerView> SurveyAnswerList { get; set; }
    }
}
