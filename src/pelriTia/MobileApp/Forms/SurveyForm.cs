/*
 * Loads the selected child's first survey from the portal, copies its questions into bindable
 * rows, and checks and posts the answers. The constructor wires the answer commands and starts the
 * load. GetStudentData fills FirstSurvey, UserSurvey and UserSurveyList, which the commands and
 * Submit then share. Changing an answer clears that question's mark through Answered. Submit
 * rebuilds each question's AnswerText from its selections, marks unanswered required questions,
 * and posts only when none is marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using Newtonsoft.Json;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The survey that the portal asks the user to answer for the selected child: its questions
    /// of each type and their answers; Submit refuses an unanswered required question before any
    /// request, then posts the answers and shows the portal's message.
    /// </summary>
    public class SurveyForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Each load sets both fields to the same survey; Submit reads the survey id from the first
        /// and the student id from the second.
        /// </summary>
        private UserSurveyView _firstSurvey;
        private UserSurveyView _userSurvey;
        /// <summary>
        /// Starts empty, so Submit and the answer commands find no questions, rather than null,
        /// before the first load ends.
        /// </summary>
        private List<BindableSurveyQuestionAnswerView> _userSurveyList = new List<BindableSurveyQuestionAnswerView>();
        private bool _noRecordVisibility;
        private bool _isError;
        private string _validationMessage;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SubmitCommand { get; set; }

        public ICommand RadioChangeCommand { get; set; }

        public ICommand CheckboxChangeCommand { get; set; }

        public ICommand TrueFalseChangeCommand { get; set; }

        public ICommand PickerChangedEventCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public UserSurveyView FirstSurvey
        {
            get { return _firstSurvey; }
            set { this.RaiseAndSetIfChanged(ref _firstSurvey, value); }
        }

        public UserSurveyView UserSurvey
        {
            get { return _userSurvey; }
            set { this.RaiseAndSetIfChanged(ref _userSurvey, value); }
        }

        public List<BindableSurveyQuestionAnswerView> UserSurveyList
        {
            get { return _userSurveyList; }
            set { this.RaiseAndSetIfChanged(ref _userSurveyList, value); }
        }

        public bool NoRecordVisibility
        {
            get { return _noRecordVisibility; }
            set { this.RaiseAndSetIfChanged(ref _noRecordVisibility, value); }
        }

        public string NoDataFound => TextResource.NoSurveyFoundText;

        public bool IsError
        {
            get { return _isError; }
            set { this.RaiseAndSetIfChanged(ref _isError, value); }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            set { this.RaiseAndSetIfChanged(ref _validationMessage, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public SurveyForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = "Survey";
            SubmitCommand = new Command(Submit);
            // The answer's SurveyQuestionId finds its question in UserSurveyList; an answer that
            // matches no question gives null, which Answered ignores.
            RadioChangeCommand = new Command<BindableSurveyAnswerView>(answer => Answered(UserSurveyList.FirstOrDefault(q => q.SurveyQuestionId == answer?.SurveyQuestionId)));
            // The checkbox command is the same instance as the radio one, so both clear a mark the
            // same way.
            CheckboxChangeCommand = RadioChangeCommand;
            TrueFalseChangeCommand = new Command<BindableSurveyQuestionAnswerView>(Answered);
            // The picker command shares the true/false command, which gets the question itself
            // rather than an answer.
            PickerChangedEventCommand = TrueFalseChangeCommand;
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the survey of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // The child's ItemId is escaped into the address, with an empty string used when
                // no child is selected; a null reply becomes an empty list.
                var surveys = await ApiHelper.GetObject<List<UserSurveyView>>(string.Format(TextResource.SurveyApiUrl,
                    Uri.EscapeDataString(AppSettings.Current.SelectedStudent?.ItemId ?? string.Empty)), false, true, true,
                    ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<UserSurveyView>();
                // Only the first survey is shown. With none, FirstSurvey is null, the question
                // list is empty and NoRecordVisibility turns on.
                FirstSurvey = surveys.FirstOrDefault();
                UserSurvey = FirstSurvey;
                UserSurveyList = Mapper.Map<List<BindableSurveyQuestionAnswerView>>(FirstSurvey?.SurveyQuestionAnswerList ?? new List<SurveyQuestionAnswerView>());
                NoRecordVisibility = FirstSurvey == null;
                // A fresh load clears any error left by an earlier Submit.
                IsError = false;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        /// <summary>A question that gets an answer loses its mark.</summary>
        private void Answered(BindableSurveyQuestionAnswerView question)
        {
            if (question != null)
                question.MessageBackgroundColor = Color.White;
        }

        private async void Submit()
        {
            // Every question is repainted on each Submit, so a mark from an earlier try goes once
            // its question is answered.
            foreach (var question in UserSurveyList)
            {
                // The choices travel as the chosen answers' texts: the list itself is not sent.
                if (question.QuestionTypeId == 2 || question.QuestionTypeId == 3)
                    question.AnswerText = string.Join(",", question.SurveyAnswerList.Where(a => a.IsSelected).Select(a => a.AnswerText));
                else if (question.QuestionTypeId == 5)
                    question.AnswerText = question.SelecedSurveyAnswer?.AnswerText;
                // Type 4 is answered when IsTrue or IsFalse is set; all other types when
                // AnswerText has non-blank text. For example, a required type 4 question with
                // neither set is painted MistyRose, while an optional question left blank stays
                // White.
                bool answered = question.QuestionTypeId == 4 ? question.IsTrue || question.IsFalse : !string.IsNullOrWhiteSpace(question.AnswerText);
                question.MessageBackgroundColor = question.IsRequiredQuestion && !answered ? Color.MistyRose : Color.White;
            }
            // IsError is read back from the colours just painted, so it must come after the loop;
            // one marked question is enough to stop the post.
            IsError = UserSurveyList.Any(q => q.MessageBackgroundColor == Color.MistyRose);
            ValidationMessage = IsError ? TextResource.SurveyRequiredQuestionText : null;
            if (IsError)
                return;
            try
            {
                // The rows are mapped back to SurveyQuestionAnswerView, serialised to JSON and
                // escaped into the post address with the survey and student ids.
                var answers = JsonConvert.SerializeObject(Mapper.Map<List<SurveyQuestionAnswerView>>(UserSurveyList));
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveSurveyApiUrl, FirstSurvey.SurveyId,
                    Uri.EscapeDataString(UserSurvey.StudentId ?? string.Empty), Uri.EscapeDataString(answers)), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the save succeeded; only on success
                // does the page go back.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                    HandleMenuSelectionOnBack();
            }
            catch (Exception ex)
            {
                // A failed request leaves the answers and marks as they are, so the user can
                // submit again.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)
    }
}
