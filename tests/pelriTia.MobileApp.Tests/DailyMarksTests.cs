/*
 * Checks the daily marks screen. The constructor registers mark answers keyed by student and
 * course, one term and two courses, then logs in, opens the screen and waits for the mathematics
 * row. Maths and English are course objects reused across answers; only Maths has sub-elements,
 * one scored by number and one by letter. The tests check how rows are shown, expanding a course,
 * reloading for another child, and the filter's required term and course.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class DailyMarksTests : AppTest
    {
        const string Maths = @"{ ""CurriculumName"": ""Mathematics"", ""LowerBound"": 0, ""HigherBound"": 100, ""UseTextBox"": true, ""Result"": 87.5, ""Letter"": ""A"", ""EffortsResult"": ""Good"",
            ""SubCourseList"": [ { ""ElementName"": ""Quiz 1"", ""LevelNo"": 1, ""LowerBound"": 0, ""HigherBound"": 10, ""UseTextBox"": true, ""Result"": 9 },
                                 { ""ElementName"": ""Reading"", ""LevelNo"": 2, ""LowerBound"": 0, ""HigherBound"": 10, ""UseTextBox"": false, ""Letter"": ""B"" } ] }";
        const string English = @"{ ""CurriculumName"": ""English"", ""LowerBound"": 0, ""HigherBound"": 100, ""UseTextBox"": true, ""Result"": 78, ""Letter"": ""B+"" }";

        public DailyMarksTests()
        {
            // Entries run from most to least specific: course 12 returns only English, other
            // requests for student 101 return both courses, and any other student gets none.
            Answer("api/DailyMarks/StudentMarks", @"[
              { ""when"": { ""studentId"": ""101"", ""courseId"": ""12"" }, ""answer"": [ " + English + @" ] },
              { ""when"": { ""studentId"": ""101"" }, ""answer"": [ " + Maths + ", " + English + @" ] },
              { ""answer"": [] } ]");
            Answer("api/DailyMarks/Terms", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Term 1"" } ] } ]");
            Answer("api/DailyMarks/Courses", @"[ { ""answer"": [ { ""ItemId"": ""11"", ""ItemName"": ""Mathematics"" }, { ""ItemId"": ""12"", ""ItemName"": ""English"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Daily Marks");
            WaitFor<DailyMarksForm>();
            // Results are shown with two decimals, so 87.5 appears as 87.50 and 78 as 78.00, with
            // the bounds in brackets after the course name.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Mathematics ( 0 - 100 ) | 87.50 | A | Good")), Phone.Screen);
        }

        [Fact]
        public void ACoursesTapShowsItsMarkedElementsAndTheMarksFollowTheChild()
        {
            Assert.Contains("- English ( 0 - 100 ) | 78.00 | B+", Phone.Screen);
            Assert.DoesNotContain("Quiz 1", Phone.Screen);
            // Sub-elements stay hidden until their course is tapped; the one without a text box
            // shows its letter instead of a number.
            Assert.Contains("| - Quiz 1 ( 0 - 10 ) | 9.00 | - Reading ( 0 - 10 ) | B", Do("tap Mathematics"));

            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No marks found.")), Phone.Screen);
            // The last request names the second child, 102, whose answer is empty.
            Assert.Equal("102", Requests("api/DailyMarks/StudentMarks").Last().Query["studentId"]);
        }

        [Fact]
        public void TheFilterNeedsATermAndACourseAndLoadsThatCoursesMarks()
        {
            Do("tap Search Daily Marks");
            WaitFor<DailyMarksFilterForm>();
            var screen = Do("tap Search");
            Assert.Contains("Please select term", screen);
            Assert.Contains("Please select course", screen);
            // Both messages appear together and nothing is sent, so the log still holds only the
            // first load.
            Assert.Single(Requests("api/DailyMarks/StudentMarks"));

            Do("type \"Select Term\" Term 1");
            Do("type \"Select Course\" English");
            Do("tap Search");
            WaitFor<DailyMarksForm>();
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Mathematics")), Phone.Screen);
            Assert.Contains("English ( 0 - 100 )", Phone.Screen);
            var request = Requests("api/DailyMarks/StudentMarks").Last();
            Assert.Equal("1", request.Query["termId"]);
            // The chosen names are sent as their ids: Term 1 becomes 1 and English becomes 12.
            Assert.Equal("12", request.Query["courseId"]);
        }
    }
}
