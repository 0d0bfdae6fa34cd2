/*
 * One offered answer of a survey question. Every field notifies on change, so a view bound to
 * IsSelected redraws as the choice changes.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>An offered answer as the survey page shows it.</summary>
    public class BindableSurveyAnswerView : BindableViewBase
    {
        int _surveyAnswerId;
        public int SurveyAnswerId
        {
            get => _surveyAnswerId;
            set => this.RaiseAndSetIfChanged(ref _surveyAnswerId, value);
        }

        /// <summary>
        /// Links the option to its question by that question's id.
        /// </summary>
        int _surveyQuestionId;
        public int SurveyQuestionId
        {
            get => _surveyQuestionId;
            set => this.RaiseAndSetIfChanged(ref _surveyQuestionId, value);
        }

        string _answerText;
        public string AnswerText
        {
            get => _answerText;
            set => this.RaiseAndSetIfChanged(ref _answerText, value);
        }

        /// <summary>
        /// Kept per option; nothing here clears the other options when this one is selected.
        /// </summary>
        bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => this.RaiseAndSetIfChanged(ref _isSelected, value);
        }
    }
}
