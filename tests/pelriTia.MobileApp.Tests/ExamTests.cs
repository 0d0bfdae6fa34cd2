/*
 * Drives the exam screens through taps against the portal answers registered here, checking the
 * list, the detail view, the published routine and the empty cases. The constructor registers one
 * answer set for the exam schedule and logs in, so each test starts on the home form with student
 * 101 selected. OpenExams then walks the menu to the exam form and waits for the Mathematics
 * entry. The Maths and French objects are spliced into the schedule answers: the first child gets
 * both, student 102 gets only French and no routine id, and any other child gets an empty list.
 */
using System;
using System.IO;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class ExamTests : AppTest
    {
        /// <summary>
        /// Joins the value of the variable named by AppSettings.ApiUrlVariable with the routine
        /// path, so that value has to end in a slash. The routine test expects the question paper's
        /// "{portal}" address to resolve to exactly this URL, both for the cache path and for the
        /// web view.
        /// </summary>
        static readonly string RoutineUrl = Environment.GetEnvironmentVariable(AppSettings.ApiUrlVariable) + "files/routine.pdf";

        /// <summary>
        /// The exam listed first. Its requirements and attachment should appear only after its
        /// entry is tapped, which is what the list and detail tests tell apart.
        /// </summary>
        const string Maths = @"{ ""ExamName"": ""Term 1 Examination"", ""Description"": ""Grade 5"", ""ExamDate"": ""2026-12-21T00:00:00"", ""ExamTime"": ""08:30"",
            ""CurriculumName"": ""Mathematics"", ""CurriculumShortName"": ""MATH"", ""ExamRequirements"": ""Bring a ruler."",
            ""AttachmentsArray"": [ { ""FileName"": ""Syllabus.pdf"", ""FilePath"": ""https://school.test/syllabus.pdf"" } ] }";
        /// <summary>
        /// Has no requirements and no attachment but is elective. Its list line gains an Elective
        /// column, and its detail page lacks the syllabus file.
        /// </summary>
        const string French = @"{ ""ExamName"": ""Term 1 Examination"", ""Description"": ""Grade 5"", ""ExamDate"": ""2026-12-22T00:00:00"", ""ExamTime"": ""09:00"",
            ""CurriculumName"": ""French"", ""CurriculumShortName"": ""FR"", ""IsElective"": true }";

        public ExamTests()
        {
            // Each answer is picked by the studentId query. 101 gets routine id 31, a question
            // paper and both exams, and 102 gets a null routine id and only French. The entry
            // without a condition covers any other child with an empty list.
            Answer("api/Exam/ExamSchedule", @"[
              { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""ExamRoutineId"": 31,
                  ""QuestionPaper"": { ""FileName"": ""Term 1 routine.pdf"", ""FileUrl"": ""{portal}/files/routine.pdf"" },
                  ""ExamScheduleList"": [ " + Maths + ", " + French + @" ] } },
              { ""when"": { ""studentId"": ""102"" }, ""answer"": { ""ExamRoutineId"": null, ""ExamScheduleList"": [ " + French + @" ] } },
              { ""answer"": { ""ExamScheduleList"": [] } } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        /// <summary>
        /// Waiting for Mathematics, not only for the form, means the schedule answer is on screen
        /// before a test reads it. This relies on student 101 being selected, since no other
        /// child's answer holds Mathematics.
        /// </summary>
        void OpenExams()
        {
            Do("tap Menu");
            Do("tap Exams");
            WaitFor<ExamForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Mathematics")), Phone.Screen);
        }

        [Fact]
        public void TheExamListShowsTheChildsScheduleAndFollowsTheChild()
        {
            OpenExams();
            var screen = Phone.Screen;
            Assert.Contains("Term 1 Examination", screen);
            // An ISO date at midnight is drawn as short weekday, day, short month and year,
            // followed by the time, the curriculum name and the short name in brackets.
            Assert.Contains("- Mon, 21 Dec 2026 | 08:30 | Mathematics | [MATH]", screen);
            Assert.Contains("- Tue, 22 Dec 2026 | 09:00 | French | [FR] | Elective", screen);
            // Requirements belong to the detail, so the list must not show them.
            Assert.DoesNotContain("Bring a ruler.", screen);

            Do("tap Menu");
            Do("tap Omar Ahmed");
            // Switching child fetches again, and Mathematics disappearing is the sign that student
            // 102's answer has replaced the list.
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Mathematics")), Phone.Screen);
            Assert.Contains("French", Phone.Screen);
        }

        [Fact]
        public void ATapOnAnExamShowsItsDetailsAndItsFileOpensAsALink()
        {
            OpenExams();
            // Do returns the screen after the tap, which must now carry the detail fields in this
            // order, ending with the attachment name.
            Assert.Contains("Mathematics | [MATH] | Bring a ruler. | - Syllabus.pdf", Do("tap Mathematics"));
            Do("tap Syllabus.pdf");
            WaitFor<WebViewForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("web: https://school.test/syllabus.pdf")), Phone.Screen);
        }

        [Fact]
        public void TheExamTitleOpensThePublishedRoutineAndDownloadsIt()
        {
            // The served body is the plain text "routine", so the cached file can be compared with
            // it exactly.
            ServeFile("files/routine.pdf", "routine");
            OpenExams();
            Do("tap Term 1 Examination");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("== Exam Routine ==") && Phone.Screen.Contains("Term 1 routine.pdf")), Phone.Screen);
            // The cache path is derived from the routine URL, so the file only lands there if the
            // app resolved the placeholder to the same address.
            var path = Downloader.CaiCache.GetDownloadPath(new Uri(RoutineUrl));
            Assert.True(Phone.WaitUntil(() => File.Exists(path) && File.ReadAllText(path) == "routine"));

            // A second visit to the routine downloads it again, making two requests for the file.
            Do("back");
            Do("tap Term 1 Examination");
            Assert.True(Phone.WaitUntil(() => Requests("files/routine.pdf").Count == 2 && Phone.Screen.Contains("== Exam Routine ==")), Phone.Screen);
            Do("back");
            // Going back and waiting for the list before counting shows that returning to the list
            // makes no further routine request.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Mathematics")), Phone.Screen);
            Assert.Equal(2, Requests("files/routine.pdf").Count);
            Do("tap Term 1 Examination");
            Do("tap Term 1 routine.pdf");
            WaitFor<WebViewForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("web: " + RoutineUrl)), Phone.Screen);
        }

        [Fact]
        public void AnUnpublishedRoutineAndAChildWithoutExamsAreSaidSo()
        {
            OpenExams();
            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Mathematics")), Phone.Screen);
            // Student 102's answer has a null ExamRoutineId, so tapping the title raises this
            // message instead of opening the routine page.
            Do("tap Term 1 Examination");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Exam routine has not been published.")), Phone.Screen);
            Do("tap OK");
            WaitFor<ExamForm>();

            // This replaces every earlier condition, leaving only an empty list, so switching back
            // to student 101 now shows the empty text and no French.
            Answer("api/Exam/ExamSchedule", "[ { \"answer\": { \"ExamScheduleList\": [] } } ]");
            Do("tap Menu");
            Do("tap Sara Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No exams assigned")), Phone.Screen);
            Assert.DoesNotContain("French", Phone.Screen);
        }

        [Fact]
        public void TheDetailShowsOneExamAtATimeWithPreviousAndNext()
        {
            // The detail form is opened with no list visited first, yet it must show Mathematics'
            // requirements, so it gets the schedule on its own.
            Do("open ExamDetailForm");
            WaitFor<ExamDetailForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Bring a ruler.")), Phone.Screen);
            Assert.Contains("[ Next ]", Phone.Screen);
            Assert.DoesNotContain("[ Previous ]", Phone.Screen);
            Assert.DoesNotContain("French", Phone.Screen);

            // Next moves to French, the last exam, so Previous appears, Next goes, and
            // Mathematics' attachment is no longer shown.
            var screen = Do("tap Next");
            Assert.Contains("French", screen);
            Assert.Contains("[ Previous ]", screen);
            Assert.DoesNotContain("[ Next ]", screen);
            Assert.DoesNotContain("Syllabus.pdf", screen);
        }
    }
}
