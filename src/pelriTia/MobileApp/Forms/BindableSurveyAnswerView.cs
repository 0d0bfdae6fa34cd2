using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableSurveyAnswerView : BindableViewBase
    {
    }
}
