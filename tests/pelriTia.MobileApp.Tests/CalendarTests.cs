/*
 * Tests the weekly calendar of agendas for a parent and for a teacher. The constructor replaces
 * the default login with a parent whose menu holds only the calendar, and answers the agenda list
 * per child, per child and type, and per teacher. OpenCalendar waits until the list has been asked
 * for and the busy marker is gone, so assertions read the loaded week; LogInAsTeacher rewrites the
 * login as a non-parent first. Several tests rewrite a route part way through, before the tap that
 * makes the app ask again.
 */
using System;
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class CalendarTests : AppTest
    {
        /// <summary>
        /// The attachment count and list are what the row's attachment counter and the detail's
        /// file list are expected to show.
        /// </summary>
        const string Homework = @"{ ""AgendaId"": 11, ""TypeTitle"": ""Homework"", ""Assignment"": ""Fractions worksheet"", ""AgendaBrief"": ""Exercises 1 to 10."",
            ""AgendaDate"": ""2026-12-15T00:00:00"", ""AttachmentCount"": 1, ""AttachmentList"": [ { ""DisplayName"": ""Worksheet.pdf"", ""FilePath"": ""files/w.pdf"" } ] }";
        const string Exam = @"{ ""AgendaId"": 12, ""TypeTitle"": ""Exam"", ""Assignment"": ""Science quiz"", ""AgendaDate"": ""2026-12-17T00:00:00"" }";

        public CalendarTests()
        {
            Answer("api/Account/Login", @"[ { ""when"": { ""userName"": """ + ParentEmail + @""" }, ""answer"": { ""Success"": true, ""Token"": ""tok-1"", ""UserRefId"": 501, ""IsParent"": true,
                ""StudentList"": [ { ""ItemId"": ""101"", ""ItemName"": ""Sara Ahmed"" }, { ""ItemId"": ""102"", ""ItemName"": ""Omar Ahmed"" } ],
                ""MenuStructureList"": [ { ""ModuleCode"": ""calendar"", ""ModuleName"": ""Calendar"" } ] } } ]");
            Answer("api/Agenda/AgendaTypes", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Homework"" }, { ""ItemId"": ""2"", ""ItemName"": ""Exam"" } ] } ]");
            // The case with both a child and a type is expected to win over the child-only case
            // when a type is filtered; the teacher's list is matched by the login's user
            // reference, not by a child.
            Answer("api/Agenda/AgendaList", @"[
              { ""when"": { ""studentId"": ""101"", ""agendaTypeId"": ""2"" }, ""answer"": [ " + Exam + @" ] },
              { ""when"": { ""studentId"": ""101"" }, ""answer"": [ " + Homework + ", " + Exam + @" ] },
              { ""when"": { ""studentId"": ""102"" }, ""answer"": [ { ""AgendaId"": 21, ""Assignment"": ""Reading log"", ""AgendaDate"": ""2026-12-14T00:00:00"" } ] },
              { ""when"": { ""userRefId"": ""701"" }, ""answer"": [ { ""AgendaId"": 31, ""Assignment"": ""Fractions worksheet"", ""AgendaDate"": ""2026-12-15T00:00:00"" } ] } ]");
        }

        void OpenCalendar()
        {
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Calendar");
            WaitFor<CalendarForm>();
            // Both conditions matter: the request alone can be seen before the answer is drawn.
            Assert.True(Phone.WaitUntil(() => Requests("api/Agenda/AgendaList").Any() && !Phone.Screen.Contains("(busy)")));
        }

        void LogInAsTeacher()
        {
            // This case has no condition, so the teacher credentials typed next are accepted.
            Answer("api/Account/Login", @"[ { ""answer"": { ""Success"": true, ""Token"": ""tok-2"", ""UserRefId"": 701, ""IsParent"": false,
                ""MenuStructureList"": [ { ""ModuleCode"": ""calendar"", ""ModuleName"": ""Calendar"" } ] } } ]");
            LogIn("teacher@school.test", "Teacher#123");
            OpenCalendar();
        }

        [Fact]
        public void TheCalendarShowsTheWeeksAgendasOfTheChildAndReloadsForAnotherChild()
        {
            LogIn();
            OpenCalendar();
            var screen = Phone.Screen;
            Assert.Contains("Tuesday, 15 December", screen);
            Assert.Contains("Fractions worksheet", screen);
            Assert.Contains("Attachments (1)", screen);
            Assert.Contains("Science quiz", screen);
            // The week starts on Sunday: DayOfWeek counts from Sunday as 0, so on a Thursday (4)
            // this goes back four days.
            var sunday = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            Assert.Equal(sunday.ToString("yyyy-MM-dd"), Requests("api/Agenda/AgendaList").Single().Query["fromDate"]);

            Do("tap Menu");
            // Choosing the other child from the menu reloads the list for that child only.
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Reading log")));
            Assert.DoesNotContain("Science quiz", Phone.Screen);
        }

        [Fact]
        public void AnAgendaOpensItsDetail()
        {
            LogIn();
            OpenCalendar();
            Do("tap Fractions worksheet");
            WaitFor<AgendaDetailForm>();
            var screen = Phone.Screen;
            Assert.Contains("Exercises 1 to 10.", screen);
            Assert.Contains("- Worksheet.pdf", screen);
            // The submissions button is expected only for a teacher.
            Assert.DoesNotContain("View Submissions", screen);
        }

        [Fact]
        public void TheFilterNarrowsTheListAndTheDatePopupMovesTheWeek()
        {
            LogIn();
            OpenCalendar();
            Do("tap Filter");
            Do("type \"Select Agenda Type\" Exam");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Fractions worksheet")));
            Assert.Contains("Science quiz", Phone.Screen);
            // Exam is item 2 in the agenda types, so the filtered request carries type 2.
            Assert.Equal("2", Requests("api/Agenda/AgendaList").Last().Query["agendaTypeId"]);

            // The header shows the current month and year; tapping it opens the date popup, and
            // tapping 22 picks that day of this month.
            Do("tap " + DateTime.Today.ToString("MMMM yyyy"));
            Do("tap 22");
            var chosen = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 22);
            // Third request: the first load, the filtered load, then the new date. Its fromDate is
            // the Sunday of the chosen week, so if the 22nd is a Wednesday (3), fromDate is the
            // 19th.
            Assert.True(Phone.WaitUntil(() => Requests("api/Agenda/AgendaList").Count == 3));
            Assert.Equal(chosen.AddDays(-(int)chosen.DayOfWeek).ToString("yyyy-MM-dd"), Requests("api/Agenda/AgendaList").Last().Query["fromDate"]);
        }

        [Fact]
        public void ThePortalsErrorOnTheCalendarIsShownAndLeavesNoOtherChildsList()
        {
            // The first child's list fails with status 500; any other request gets the second
            // child's list.
            Answer("api/Agenda/AgendaList", @"[ { ""when"": { ""studentId"": ""101"" }, ""status"": 500, ""answer"": ""down"" },
              { ""answer"": [ { ""AgendaId"": 21, ""Assignment"": ""Reading log"", ""AgendaDate"": ""2026-12-14T00:00:00"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Calendar");
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Any(a => a.Message.StartsWith("500"))));
            Do("tap OK");
            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Reading log")), Phone.Screen);
            Do("tap Menu");
            Do("tap Sara Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500")), Phone.Screen);
            Do("tap OK");
            // After the first child's error, the calendar must come back empty rather than keep
            // the second child's list from the previous load.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.StartsWith("== Calendar ==")), Phone.Screen);
            Assert.DoesNotContain("Reading log", Phone.Screen);
        }

        [Fact]
        public void TheFiltersWeeklyPlanOpensTheWeeksPlan()
        {
            Answer("api/Agenda/WeeklyPlan", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""Title"": ""Week 51 plan"", ""Remarks"": ""Quiz on Thursday."" } } ]");
            LogIn();
            OpenCalendar();
            Do("tap Filter");
            Do("tap Weekly plan");
            WaitFor<WeeklyPlanDetailFrom>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Quiz on Thursday.")));
            // A parent is not expected to see the plan's edit action.
            Assert.DoesNotContain("Edit", Phone.Screen);
        }

        [Fact]
        public void TheTeacherAddsAPostAndSeesItListed()
        {
            Answer("api/Agenda/Classes", @"[ { ""answer"": [ { ""ClassId"": 1, ""ClassName"": ""5A"" }, { ""ClassId"": 2, ""ClassName"": ""5B"" } ] } ]");
            Answer("api/Agenda/Save", @"[ { ""when"": { ""classId"": ""2"" }, ""answer"": { ""Success"": false, ""Message"": ""5B has no lesson that day."" } },
                                          { ""answer"": { ""Success"": true, ""Message"": ""The post has been saved."" } } ]");
            LogInAsTeacher();
            Do("tap Add New Post");
            WaitFor<AddNewPostForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("New Post")));

            // Nothing entered: refused on the phone.
            Assert.Contains("Please enter a title", Do("tap Save"));
            Do("tap OK");
            Assert.Empty(Requests("api/Agenda/Save"));

            Do("type Title Fractions quiz");
            Do("type \"Agenda Type\" Exam");
            // 5B is class 2, which the save answer refuses; the portal's message is shown and the
            // form stays open for another try.
            Do("type Class 5B");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("5B has no lesson that day.")));
            Do("tap OK");
            WaitFor<AddNewPostForm>();

            Do("type Class 5A");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The post has been saved.")));
            var save = Requests("api/Agenda/Save").Last().Query;
            Assert.Equal("Fractions quiz", save["title"]);
            Assert.Equal("2", save["agendaTypeId"]);
            // Rewritten before OK, because dismissing the success message returns to the calendar,
            // which loads the list again.
            Answer("api/Agenda/AgendaList", @"[ { ""answer"": [ { ""AgendaId"": 33, ""Assignment"": ""Fractions quiz"", ""AgendaDate"": ""2026-12-16T00:00:00"" } ] } ]");
            Do("tap OK");
            WaitFor<CalendarForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Fractions quiz")));
        }

        [Fact]
        public void TheTeacherSeesTheSubmissionsAndNarrowsThem()
        {
            // Answered for agenda 31, the only item in the teacher's list.
            Answer("api/Agenda/Submissions", @"[ { ""when"": { ""agendaId"": ""31"" }, ""answer"": [
                { ""StudentName"": ""Sara Ahmed"", ""ClassName"": ""5A"", ""IsSubmitted"": true, ""SubmittedDate"": ""2026-12-15T17:20:00"",
                  ""AttachmentList"": [ { ""AttachmentFile"": ""sara.pdf"" } ] },
                { ""StudentName"": ""Lina Farouk"", ""ClassName"": ""5B"", ""IsSubmitted"": false } ] } ]");
            LogInAsTeacher();
            Do("tap Fractions worksheet");
            WaitFor<AgendaDetailForm>();
            Do("tap View Submissions");
            WaitFor<ViewSubmissionsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Sara Ahmed | 5A | Submitted 15 Dec 2026 | sara.pdf")));
            Assert.Contains("- Lina Farouk | 5B | Not submitted", Phone.Screen);

            // The first checkbox hides students who have not submitted; tapping it again restores
            // them before the class picker narrows the list to 5B.
            Assert.DoesNotContain("Lina Farouk", Do("tap checkbox"));
            Do("tap checkbox");
            Do("type \"Select Class\" 5B");
            Assert.DoesNotContain("Sara Ahmed", Phone.Screen);
            Assert.Contains("Lina Farouk", Phone.Screen);
        }
    }
}
