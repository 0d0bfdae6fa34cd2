/*
 * Gives one survey question fields for several kinds of answer: free text in AnswerText, a yes/no
 * pair in IsTrue and IsFalse, and a list of offered answers with a selected entry. Every property
 * notifies through RaiseAndSetIfChanged, so the card colour, visibility and answers can change
 * after the page has bound to them.
 */
using System.Collections.Generic;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A survey question as the page shows it; an unanswered required one is marked by its card colour.</summary>
    public class BindableSurveyQuestionAnswerView : BindableViewBase
    {
        int _surveyQuestionId;
        public int SurveyQuestionId
        {
            get => _surveyQuestionId;
            set => this.RaiseAndSetIfChanged(ref _surveyQuestionId, value);
        }

        string _questionText;
        public string QuestionText
        {
            get => _questionText;
            set => this.RaiseAndSetIfChanged(ref _questionText, value);
        }

        /// <summary>
        /// Kept as a raw number; nothing in this class picks which answer fields apply to a given
        /// type.
        /// </summary>
        int _questionTypeId;
        public int QuestionTypeId
        {
            get => _questionTypeId;
            set => this.RaiseAndSetIfChanged(ref _questionTypeId, value);
        }

        bool _isRequiredQuestion;
        public bool IsRequiredQuestion
        {
            get => _isRequiredQuestion;
            set => this.RaiseAndSetIfChanged(ref _isRequiredQuestion, value);
        }

        string _answerText;
        public string AnswerText
        {
            get => _answerText;
            set => this.RaiseAndSetIfChanged(ref _answerText, value);
        }

        /// <summary>
        /// IsTrue and IsFalse are separate fields. Setting one does not clear the other, so both
        /// can be false before the question is answered.
        /// </summary>
        bool _isTrue;
        public bool IsTrue
        {
            get => _isTrue;
            set => this.RaiseAndSetIfChanged(ref _isTrue, value);
        }

        bool _isFalse;
        public bool IsFalse
        {
            get => _isFalse;
            set => this.RaiseAndSetIfChanged(ref _isFalse, value);
        }

        /// <summary>
        /// Null until assigned. Replacing the list raises a change event, but adding to or removing
        /// from the same List&lt;T&gt; does not.
        /// </summary>
        List<BindableSurveyAnswerView> _surveyAnswerList;
        public List<BindableSurveyAnswerView> SurveyAnswerList
        {
            get => _surveyAnswerList;
            set => this.RaiseAndSetIfChanged(ref _surveyAnswerList, value);
        }

        /// <summary>
        /// Holds one answer object; it is not matched against the IsSelected flags in
        /// SurveyAnswerList.
        /// </summary>
        BindableSurveyAnswerView _selecedSurveyAnswer;
        public BindableSurveyAnswerView SelecedSurveyAnswer
        {
            get => _selecedSurveyAnswer;
            set => this.RaiseAndSetIfChanged(ref _selecedSurveyAnswer, value);
        }

        /// <summary>
        /// Starts white, the colour of a card that is not marked.
        /// </summary>
        Color _messageBackgroundColor = Color.White;
        public Color MessageBackgroundColor
        {
            get => _messageBackgroundColor;
            set => this.RaiseAndSetIfChanged(ref _messageBackgroundColor, value);
        }

        /// <summary>
        /// Starts true, so a question is shown until something hides it.
        /// </summary>
        bool _isVisible = true;
        public bool IsVisible
        {
            get => _isVisible;
            set => this.RaiseAndSetIfChanged(ref _isVisible, value);
        }
    }
}
