/*
 * Tests the survey form. The constructor registers one survey for child 101 with five questions
 * and a save answer, then logs in and opens the form. Tests answer by tapping and typing, then
 * check the answers JSON that is posted.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class SurveyTests : AppTest
    {
        public SurveyTests()
        {
            // Only the first question is required. The two statement questions share a type, but
            // the test shows each gets its own True and False.
            Answer("api/Survey/UserSurvey", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [ { ""SurveyId"": 7, ""SurveyName"": ""Transport"", ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed"",
              ""SurveyQuestionAnswerList"": [
                { ""SurveyQuestionId"": 1, ""QuestionText"": ""How does Sara come?"", ""QuestionTypeId"": 2, ""IsRequiredQuestion"": true,
                  ""SurveyAnswerList"": [ { ""SurveyAnswerId"": 11, ""SurveyQuestionId"": 1, ""AnswerText"": ""By bus"" }, { ""SurveyAnswerId"": 12, ""SurveyQuestionId"": 1, ""AnswerText"": ""By car"" } ] },
                { ""SurveyQuestionId"": 4, ""QuestionText"": ""Which days?"", ""QuestionTypeId"": 3,
                  ""SurveyAnswerList"": [ { ""SurveyAnswerId"": 41, ""SurveyQuestionId"": 4, ""AnswerText"": ""Monday"" }, { ""SurveyAnswerId"": 42, ""SurveyQuestionId"": 4, ""AnswerText"": ""Wednesday"" } ] },
                { ""SurveyQuestionId"": 2, ""QuestionText"": ""The bus is on time."", ""QuestionTypeId"": 4 },
                { ""SurveyQuestionId"": 5, ""QuestionText"": ""The bus is full."", ""QuestionTypeId"": 4 },
                { ""SurveyQuestionId"": 3, ""QuestionText"": ""Suggestions?"", ""QuestionTypeId"": 1 } ] } ] } ]");
            Answer("api/Survey/SaveSurvey", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Answers saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open SurveyForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("How does Sara come?")), Phone.Screen);
        }

        [Fact]
        public void TheSurveyShowsThePortalsQuestionsAndPostsTheAnswers()
        {
            // The child is shown id first.
            Assert.Contains("101 - Sara Ahmed", Phone.Screen);
            Assert.Contains("The bus is on time.", Phone.Screen);
            Do("tap By bus");
            Do("tap Monday");
            Do("tap Wednesday");
            // By car replaces By bus, because the first question keeps only one answer, while
            // Monday and Wednesday are both kept.
            Do("tap By car");
            Do("tap True");
            // Each true or false question is a group of its own: the second answer keeps the first.
            Do("tap False #2");
            Do("type \"Enter here\" More buses");
            Do("tap Submit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Answers saved.")), Phone.Screen);
            var request = Requests("api/Survey/SaveSurvey").Single();
            // surveyId 7 comes from the survey in the UserSurvey answer.
            Assert.Equal("7", request.Query["surveyId"]);
            // The posted answers carry By car alone and the days joined by a comma.
            Assert.Contains(@"""AnswerText"":""By car""", (string)request.Query["answers"]);
            Assert.Contains(@"""AnswerText"":""Monday,Wednesday""", (string)request.Query["answers"]);
            // IsTrue comes from the first statement and IsFalse from the second.
            Assert.Contains(@"""IsTrue"":true", (string)request.Query["answers"]);
            Assert.Contains(@"""IsFalse"":true", (string)request.Query["answers"]);
            Assert.Contains(@"""AnswerText"":""More buses""", (string)request.Query["answers"]);
        }

        [Fact]
        public void AnUnansweredRequiredQuestionIsRefusedWithNoRequest()
        {
            // Answering a statement leaves the required first question unanswered, so Submit
            // refuses.
            Do("tap True");
            Assert.Contains("Please answer the questions marked *.", Do("tap Submit"));
            // Nothing is saved when Submit is refused.
            Assert.Empty(Requests("api/Survey/SaveSurvey"));
        }
    }
}
