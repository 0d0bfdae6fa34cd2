/*
 * Checks the events screen, which OpenEvents opens from the menu after the constructor's login.
 * The events answer returns only the holiday for one exact date range and both items for any other
 * range; tests that need a different answer register it again before opening the screen. The tests
 * cover the default request for today, the filter's dates, the concert's detail with its
 * attachment and link, and how an empty list and a server error are shown.
 */
using System;
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class EventTests : AppTest
    {
        const string Concert = @"{ ""EventName"": ""Winter Concert"", ""EventCategoryName"": ""Event"", ""EventDescription"": ""School hall"",
            ""EventDatePeriod"": ""18 Dec 2026"", ""AttachmentList"": [ { ""DisplayName"": ""Programme"", ""FileName"": ""programme.pdf"", ""FilePath"": ""files/programme.pdf"" } ],
            ""WebsiteLinks"": [ { ""Title"": ""Seat booking"", ""Url"": ""https://school.test/seats"" } ] }";
        const string Holiday = @"{ ""EventName"": ""Winter Break"", ""EventCategoryName"": ""Holiday"", ""EventDatePeriod"": ""24 Dec 2026 - 04 Jan 2027"" }";

        public EventTests()
        {
            // A request for exactly the filter's range gets only the holiday; every other range,
            // today's default included, gets both items.
            Answer("api/School/Events", @"[ { ""when"": { ""fromDate"": ""2026-12-20"", ""toDate"": ""2026-12-31"" }, ""answer"": [ " + Holiday + @" ] },
                { ""answer"": [ " + Concert + ", " + Holiday + " ] } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        void OpenEvents()
        {
            Do("tap Menu");
            Do("tap Events & Holidays");
            WaitFor<EventForm>();
        }

        [Fact]
        public void EventsListsWhatThePortalHasForToday()
        {
            OpenEvents();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Winter Break")), Phone.Screen);
            Assert.Contains("- Winter Concert", Phone.Screen);
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var request = Requests("api/School/Events").Single();
            // With no filter, both dates in the request are today, written as yyyy-MM-dd.
            Assert.Equal(today, request.Query["fromDate"]);
            Assert.Equal(today, request.Query["toDate"]);
        }

        [Fact]
        public void TheFilterSendsItsDatesAndShowsOnlyWhatThePortalAnswers()
        {
            OpenEvents();
            Do("tap Search Events");
            Do("type \"From Date\" 2026-12-20");
            // A to-date before the from-date is taken as the from-date.
            Assert.Contains("To Date: 2026-12-20", Do("type \"To Date\" 2026-12-10"));
            Do("type \"To Date\" 2026-12-31");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => Requests("api/School/Events").Count == 2 && !Phone.Screen.Contains("Winter Concert")), Phone.Screen);
            Assert.Contains("- Winter Break", Phone.Screen);
            // The filter panel is closed once the search has run.
            Assert.DoesNotContain("[ Search ]", Phone.Screen);
        }

        [Fact]
        public void ATappedEventOpensItsDetailWhoseAttachmentDownloadsAndOpensInTheWebPageWithItsLink()
        {
            OpenEvents();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Winter Concert")));
            // Tapping the name expands the row with its category, description, period and the
            // counts of attachments and links.
            Assert.Contains("- Winter Concert | Event - School hall | 18 Dec 2026 | Attachments (1) | Links (1)", Do("tap Winter Concert"));
            // Tapping the expanded period opens the event's detail.
            Do("tap 18 Dec 2026");
            WaitFor<EventDetailForm>();
            var screen = Phone.Screen;
            Assert.Contains("Winter Concert", screen);
            Assert.Contains("- Programme", screen);
            Assert.Contains("- Seat booking", screen);

            // The download icon saves the file and stays on the page; the name opens the web page.
            Answer("files/programme.pdf", @"[ { ""answer"": ""The programme."" } ]");
            Do("tap download_icon.png");
            Assert.True(Phone.WaitUntil(() => System.IO.File.Exists(System.IO.Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "pelriTia.MobileApp", "Downloads", "programme.pdf"))));
            WaitFor<EventDetailForm>();
            // Tapping the attachment's name opens its file path in the web page rather than the
            // downloaded copy.
            Assert.Contains("web: files/programme.pdf", Do("tap Programme"));
            Do("back");
            WaitFor<EventDetailForm>();
            // A link's title opens its URL in the same web page.
            Assert.Contains("web: https://school.test/seats", Do("tap Seat booking"));
        }

        [Fact]
        public void NoEventsAndThePortalsRefusalAreShown()
        {
            // Registering again before the screen opens replaces the constructor's answer for this
            // test.
            Answer("api/School/Events", "[ { \"answer\": [] } ]");
            OpenEvents();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No events found for today.")), Phone.Screen);

            // With a 500 answer, the next search shows the status line instead of a list.
            Answer("api/School/Events", "[ { \"status\": 500, \"answer\": \"down\" } ]");
            Do("tap Search Events");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500 Internal Server Error")), Phone.Screen);
        }
    }
}
