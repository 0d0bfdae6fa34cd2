/*
 * Checks the message screens: the circulars, alerts and alert history tabs per child, their detail
 * pages, and the date filter. It also covers opening the alerts tab from a push notification, the
 * news list, and a failing circular request. The constructor registers the three message answers
 * and logs in. OpenFromMenu walks the menu and waits for Museum trip, which only student 101's
 * unfiltered circulars contain. The circular entry keyed by both dates comes ahead of the
 * studentId-only entry, so a filtered request gets just Winter break.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using pelriTia.MobileApp.Forms.UserModules.MessageFromSchool;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class MessageFromSchoolTests : AppTest
    {
        /// <summary>
        /// Winter break is in both of student 101's lists, so only Museum trip's absence tells a
        /// filtered list from an unfiltered one. Museum trip also carries the date and attachment
        /// used by the detail test.
        /// </summary>
        const string Circulars = @"[ { ""when"": { ""studentId"": ""101"", ""fromDate"": ""2026-12-01"", ""toDate"": ""2026-12-31"" }, ""answer"": [ { ""CircularTitle"": ""Winter break"" } ] },
            { ""when"": { ""studentId"": ""101"" }, ""answer"": [ { ""CircularTitle"": ""Winter break"" },
              { ""CircularTitle"": ""Museum trip"", ""CircularDate"": ""2026-11-20T00:00:00"", ""AttachmentList"": [ { ""DisplayName"": ""Consent form.pdf"", ""FilePath"": ""https://school.test/consent.pdf"" } ] } ] },
            { ""when"": { ""studentId"": ""102"" }, ""answer"": [ { ""CircularTitle"": ""Try-outs"" } ] } ]";

        public MessageFromSchoolTests()
        {
            Answer("api/MessageFromSchool/Circulars", Circulars);
            // The trailing entry without a condition gives any other child an empty alert list,
            // which the alerts tab reports with NoDataFoundMessage.
            Answer("api/MessageFromSchool/CustomAlerts", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [ { ""CustomAlertsName"": ""Bus delayed"" } ] }, { ""answer"": [] } ]");
            Answer("api/MessageFromSchool/AlertHistory", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
              { ""CustomAlertsName"": ""Parent meeting"", ""CustomAlertsCheckedDate"": ""01 Dec 2026"", ""FeedbackData"": ""We will attend."" } ] }, { ""answer"": [] } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        void OpenFromMenu()
        {
            Do("tap Menu");
            Do("tap Message From School");
            WaitFor<MessageFromSchoolForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Museum trip")), Phone.Screen);
        }

        [Fact]
        public void EachTabListsThePortalsItemsForTheSelectedChild()
        {
            OpenFromMenu();
            Assert.Contains("Winter break", Phone.Screen);
            Assert.Contains("Bus delayed", Do("tap Alerts"));
            Assert.Contains("Parent meeting", Do("tap Alert History"));
            // The history request carries the selected child's id.
            Assert.Equal("101", Requests("api/MessageFromSchool/AlertHistory").Last().Query["studentId"]);

            // Another child: the lists are the portal's for that child, an empty one says so.
            Do("tap Circulars");
            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Try-outs")), Phone.Screen);
            Assert.DoesNotContain("Museum trip", Phone.Screen);
            Assert.Contains(TextResource.NoDataFoundMessage, Do("tap Alerts"));
        }

        [Fact]
        public void ACircularAndAHistoryEntryOpenTheirDetails()
        {
            OpenFromMenu();
            Do("tap Museum trip");
            WaitFor<CircularDetailForm>();
            // The circular's ISO date at midnight is shown as day, short month and year.
            Assert.Contains("Circular Date : 20 Nov 2026", Phone.Screen);
            Do("tap Consent form.pdf");
            WaitFor<WebViewForm>();
            Assert.Contains("web: https://school.test/consent.pdf", Phone.Screen);

            // The two backs leave the web view and then the circular detail, returning to the
            // message form.
            Do("back");
            Do("back");
            Do("tap Alert History");
            Do("tap Parent meeting");
            WaitFor<HistoryDetailForm>();
            Assert.Contains("Date : 01 Dec 2026", Phone.Screen);
            Assert.Contains("User Feedback : We will attend.", Phone.Screen);
            // The entry's feedback is shown, and no Acknowledged label appears, since the entry
            // has no data for it.
            Assert.DoesNotContain("Acknowledged", Phone.Screen);
        }

        [Fact]
        public void TheFilterSendsItsDatesAndTheListsNarrowToThePortalsAnswer()
        {
            OpenFromMenu();
            Do("tap Search");
            WaitFor<MessageFromSchoolFilterForm>();
            // The two date entries fill the filter's start and end, as the query check below
            // confirms.
            Do("type date 2026-12-01");
            Do("type date #2 2026-12-31");
            Do("tap Search");
            WaitFor<MessageFromSchoolForm>();
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Museum trip")), Phone.Screen);
            Assert.Contains("Winter break", Phone.Screen);
            // The alerts request also carries both dates in ISO form, exactly as typed.
            var query = Requests("api/MessageFromSchool/CustomAlerts").Last().Query;
            Assert.Equal(("2026-12-01", "2026-12-31"), ((string)query["fromDate"], (string)query["toDate"]));
        }

        [Fact]
        public void AnAlertsNotificationOpensTheAlertsTab()
        {
            // A notification whose module name is Alerts. Tapping it must open the message form on
            // the alerts tab, so Bus delayed shows and Museum trip does not.
            Answer("api/PushNotification/UserPushNotifications", @"[ { ""answer"": [
              { ""NotificationModuleName"": ""Alerts"", ""NotificationType"": ""A"", ""NotificationMessage"": ""New alert"", ""UserRefId"": 101, ""NotificationCount"": 1 } ] } ]");
            Do("open PushNotificationListForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("New alert")), Phone.Screen);
            Do("tap New alert");
            WaitFor<MessageFromSchoolForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Bus delayed")), Phone.Screen);
            Assert.DoesNotContain("Museum trip", Phone.Screen);
        }

        [Fact]
        public void NewsListsThePortalsItemsAndOpensTheDetail()
        {
            // NewsData is HTML. The list line must show its text without the tags, with the ISO
            // date as day, short month and year.
            Answer("api/News/SiteNews", @"[ { ""answer"": [ { ""NewsTitle"": ""Science fair"", ""NewsData"": ""<p>First place</p>"", ""NewsDate"": ""2026-12-08T00:00:00"",
              ""Attachment"": { ""FileName"": ""Photos.pdf"", ""FilePath"": ""https://school.test/photos.pdf"" }, ""WebsiteLinks"": [ { ""Title"": ""Gallery"", ""Url"": ""https://school.test/gallery"" } ] },
              { ""NewsTitle"": ""Playground"" } ] } ]");
            Do("open NewsForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Science fair | First place | 08 Dec 2026")), Phone.Screen);
            Do("tap Science fair");
            WaitFor<NewsDetailForm>();
            Assert.Contains("- Gallery", Phone.Screen);
            Do("tap Photos.pdf");
            WaitFor<WebViewForm>();
            Assert.Contains("web: https://school.test/photos.pdf", Phone.Screen);
        }

        [Fact]
        public void APortalFailureIsShown()
        {
            // This replaces the circular answer with a 500 before the form is opened, and the
            // status code must reach the screen.
            Answer("api/MessageFromSchool/Circulars", "[ { \"status\": 500, \"answer\": \"down\" } ]");
            Do("tap Menu");
            Do("tap Message From School");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500")), Phone.Screen);
        }
    }
}
