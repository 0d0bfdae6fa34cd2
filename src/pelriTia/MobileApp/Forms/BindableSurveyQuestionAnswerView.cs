using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableSurveyQuestionAnswerView : BindableViewBase
    {
        List<BindableSurveyAnswerView> _surveyAnswerList;
        public List<BindableSurveyAnswerView> SurveyAnswerList
        {
            get => _surveyAnswerList;
            set => this.RaiseAndSetIfChanged(ref _surveyAnswerList, value);
        }
    }
}
