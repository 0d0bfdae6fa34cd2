/*
 * Drives the logged-in app through its notification screens by feeding canned portal answers,
 * tapping what the screen text shows and checking the screen, the cache, the requests sent and the
 * app state. Each test first logs in and waits for the home page, then registers the answers it
 * needs before opening the page that fetches them. Each answer is a JSON list of entries with an
 * answer body, an optional status and an optional when object on the request's query.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;
using pelriTia.MobileApp.Helpers;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class NotificationTests : AppTest
    {
        /// <summary>
        /// Two notifications for child 102 with counts 3 and 1; their ModuleCode picks the page a
        /// tap opens, Exams or Calendar.
        /// </summary>
        const string Notifications = @"[ { ""when"": { ""userRefId"": ""501"" }, ""answer"": [
              { ""NotificationModuleName"": ""Exams"", ""NotificationType"": ""E"", ""NotificationMessage"": ""Math exam on Monday"", ""ModuleCode"": ""Exams"", ""UserRefId"": 102, ""NotificationCount"": 3 },
              { ""NotificationModuleName"": ""Agenda"", ""NotificationType"": ""R"", ""NotificationMessage"": ""Poster due tomorrow"", ""ModuleCode"": ""Calendar"", ""UserRefId"": 102, ""NotificationCount"": 1 } ] } ]";

        /// <summary>
        /// Only the AgendaUsers entry for 101 should reach the screen; its two Homework items and
        /// one Project give the group labels, and the Exam under 102 must not appear.
        /// </summary>
        const string Dashboard = @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""AgendaUsers"": [ { ""UserRefId"": 102, ""AgendaList"": [ { ""TypeTitle"": ""Exam"" } ] },
              { ""UserRefId"": 101, ""AgendaList"": [
              { ""TypeTitle"": ""Homework"", ""Title"": ""Math worksheet"", ""TeacherName"": ""Mr. Karim"", ""DueDate"": ""15 Dec 2026"", ""AttachmentList"": [ { ""FileName"": ""worksheet.pdf"", ""FilePath"": ""files/worksheet.pdf"" } ],
                ""WebsiteLinks"": [ { ""Title"": ""Practice online"", ""Url"": ""https://school.test/practice"" } ] },
              { ""TypeTitle"": ""Project"", ""Title"": ""Science poster"" },
              { ""TypeTitle"": ""Homework"", ""Title"": ""Reading"" } ] } ] } } ]";

        [Fact]
        public void TheListShowsThePortalsNotificationsAndATapOpensTheModuleItNames()
        {
            LogIn();
            WaitFor<HomeForm>();
            // The answer is registered before the page opens, so the list's first fetch already
            // gets it.
            Answer("api/PushNotification/UserPushNotifications", Notifications);
            Do("open PushNotificationListForm");
            WaitFor<PushNotificationListForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Poster due tomorrow")));
            Assert.Contains("Math exam on Monday", Phone.Screen);

            // The list form is held now because after the tap CurrentForm becomes the exam page.
            var list = (PushNotificationListForm)CurrentForm;
            Do("tap Math exam on Monday");
            WaitFor<ExamForm>();
            // The per-type key joins NotificationType E and UserRefId 102 as "_E_102" and keeps
            // the tapped item's count of 3, while the total key ends at 1, the Agenda item's
            // count.
            Assert.Equal(3, ICCacheManager.GetObject<int>(TextResource.PushNotificationsCountKey + "_E_102").Result);
            Assert.Equal(1, ICCacheManager.GetObject<int>(TextResource.PushNotificationsCountKey).Result);

            // The tapped exam notification is gone from the list that stays behind.
            Assert.Equal(new[] { "Agenda" }, list.UserPushNotifications.Select(n => n.NotificationModuleName));
        }

        [Fact]
        public void AnAgendaReminderOpensTheCalendarOnTheChildItIsAbout()
        {
            LogIn();
            WaitFor<HomeForm>();
            Answer("api/PushNotification/UserPushNotifications", Notifications);
            Do("open PushNotificationListForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Poster due tomorrow")));
            Do("tap Poster due tomorrow");
            WaitFor<CalendarForm>();
            // A Calendar notification opens the calendar in reminder mode and switches the
            // selected child to the notification's UserRefId, 102.
            Assert.True(((CalendarForm)CurrentForm).ShowReminderData);
            Assert.Equal("102", Phone.Run(() => AppSettings.Current.SelectedStudent.ItemId));
        }

        [Fact]
        public void AnEmptyListSaysSoAndAPortalFailureIsShown()
        {
            LogIn();
            WaitFor<HomeForm>();
            Answer("api/PushNotification/UserPushNotifications", "[ { \"answer\": [] } ]");
            Do("open PushNotificationListForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains(TextResource.NoNewPushNotificationsMessage)));

            // A 500 status with a plain-text body makes the next fetch fail.
            Answer("api/PushNotification/UserPushNotifications", "[ { \"status\": 500, \"answer\": \"down\" } ]");
            // Going back and reopening makes the list fetch again with the new answer.
            Do("back");
            Do("open PushNotificationListForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500")), Phone.Screen);
        }

        [Fact]
        public void AgendasDueOpenTheNotificationCenterAndItsDetails()
        {
            LogIn();
            WaitFor<HomeForm>();
            Answer("api/Agenda/AssignmentDashboardData", Dashboard);
            Do("open AgendasDueForm");
            // Group labels are the TypeTitle with its item count in brackets.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Homework (2)")), Phone.Screen);
            Assert.Contains("Project (1)", Phone.Screen);
            Assert.DoesNotContain("Exam (1)", Phone.Screen);

            Do("tap Homework (2)");
            WaitFor<NotificationCenterForm>();
            // The center shows the Project item too, so it lists items across types, not only the
            // tapped group.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Science poster")), Phone.Screen);
            // Every dashboard request carries studentId 101, the child the when clause answers.
            Assert.All(Requests("api/Agenda/AssignmentDashboardData"), request => Assert.Equal("101", request.Query["studentId"]));

            Do("tap Math worksheet");
            WaitFor<NotificationCenterDetailsForm>();
            var details = Phone.Screen;
            Assert.Contains("Teacher : Mr. Karim", details);
            Assert.Contains("worksheet.pdf", details);
            Assert.Contains("Due Date : 15 Dec 2026", details);
            Assert.DoesNotContain("Upcoming Appointments", details);

            // The file's name previews it at its address, its status icon downloads it.
            Do("tap worksheet.pdf");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("preview: files/worksheet.pdf")), Phone.Screen);
            Do("tap OK");
            // A download that fails shows the error and leaves the file to be downloaded again.
            Do("tap download_icon.png");
            // No answer is registered yet for the file's path, so the download gets a 404.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("404")), Phone.Screen);
            Do("tap OK");
            Answer("files/worksheet.pdf", @"[ { ""answer"": ""The worksheet."" } ]");
            Do("tap download_icon.png");
            // The saved file lands under XDG_DATA_HOME in the app's Downloads folder, keeping its
            // FileName.
            Assert.True(Phone.WaitUntil(() => System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "pelriTia.MobileApp", "Downloads", "worksheet.pdf"))));

            Do("tap Practice online");
            WaitFor<WebViewForm>();
            Assert.Contains("web: https://school.test/practice", Phone.Screen);
        }

        [Fact]
        public void TheBirthdayGreetingsShowAfterLoginOneAfterTheOther()
        {
            // The login answer lives in a temp folder named by process id; it is edited so the
            // first two students carry a BirthdayNotficationMessage.
            var login = JArray.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "portal", "api/Account/Login.json")));
            login[0]["answer"]["StudentList"][0]["BirthdayNotficationMessage"] = "Happy birthday, Sara!";
            login[0]["answer"]["StudentList"][1]["BirthdayNotficationMessage"] = "Happy birthday, Omar!";
            Answer("api/Account/Login", login.ToString());
            LogIn();
            WaitFor<HomeForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Happy birthday, Sara!")), Phone.Screen);
            Do("tap OK");
            // The greetings come one at a time in student order, each after the previous OK.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Happy birthday, Omar!")), Phone.Screen);
            Assert.Contains("Omar Ahmed", Phone.Screen);
            Do("tap OK");
            // After the last greeting the home page is on top again.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.StartsWith("== Home ==")), Phone.Screen);
        }
    }
}
