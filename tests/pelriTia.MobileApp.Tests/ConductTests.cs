/*
 * Checks the conduct screen. The constructor registers record answers keyed by student and conduct
 * type, plus two conduct types, then logs in and opens the screen. The Helping and Late constants
 * are record objects shared by several answers. The tests check the default one-month window sent
 * with the first load, the reload when another child is chosen, opening a record's detail, and the
 * filter, which needs a type before it sends that type with the chosen dates.
 */
using System;
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class ConductTests : AppTest
    {
        const string Helping = @"{ ""ConductNatureName"": ""Helping a classmate"", ""IncidentDate"": ""2026-12-03T00:00:00"", ""Points"": 5, ""ReportedBy"": ""Ms. Layla Hassan"" }";
        const string Late = @"{ ""ConductNatureName"": ""Late to class"", ""IncidentDate"": ""2026-12-10T00:00:00"", ""Points"": -2, ""ReportedBy"": ""Ms. Layla Hassan"",
            ""ConductComment"": ""Arrived late."", ""ActionTakenDateTime"": ""2026-12-11T10:30:00"", ""Comments"": ""A note was sent."" }";

        public ConductTests()
        {
            // Entries run from most to least specific: a request with type 1 gets only the merit
            // record, any other request for student 101 gets both records, and any other student
            // gets empty lists.
            Answer("api/Conduct/StudentConducts", @"[
              { ""when"": { ""studentId"": ""101"", ""conductTypeId"": ""1"" }, ""answer"": { ""ConductSummaries"": [ { ""Summary"": ""Merit"", ""Points"": 5 } ], ""StudentConducts"": [ " + Helping + @" ] } },
              { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""ConductSummaries"": [ { ""Summary"": ""Merit"", ""Points"": 5 }, { ""Summary"": ""Demerit"", ""Points"": -2 } ],
                  ""StudentConducts"": [ " + Helping + ", " + Late + @" ] } },
              { ""answer"": { ""ConductSummaries"": [], ""StudentConducts"": [] } } ]");
            Answer("api/Conduct/ConductTypes", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Merit"" }, { ""ItemId"": ""2"", ""ItemName"": ""Demerit"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Conduct");
            WaitFor<ConductForm>();
        }

        [Fact]
        public void TheChildsConductOfTheLastMonthIsListedAndFollowsTheChild()
        {
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Late to class | Incident Date : 10 Dec 2026 | Points : -2")), Phone.Screen);
            Assert.Contains("- 5 | Merit", Phone.Screen);
            Assert.Contains("- -2 | Demerit", Phone.Screen);
            var request = Requests("api/Conduct/StudentConducts").Single();
            // The default window runs from one month before today up to today, both written as
            // yyyy-MM-dd.
            Assert.Equal(DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd"), request.Query["fromDate"]);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), request.Query["toDate"]);

            Do("tap Menu");
            // Choosing the other child from the menu reloads the records for that student, whose
            // answer is empty.
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No conduct records found.")), Phone.Screen);
            Assert.DoesNotContain("Late to class", Phone.Screen);
        }

        [Fact]
        public void ATappedRecordOpensItsDetailWithTheActionTaken()
        {
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Late to class")), Phone.Screen);
            Do("tap Late to class");
            WaitFor<ConductDetailForm>();
            var screen = Phone.Screen;
            Assert.Contains("Reported By: Ms. Layla Hassan", screen);
            Assert.Contains("Description: Arrived late.", screen);
            Assert.Contains("Action Taken Date: 11 Dec 2026", screen);
            Assert.Contains("Action Details: A note was sent.", screen);

            // Going back and opening the same record again checks that the detail can be reopened
            // from the list.
            Do("back");
            WaitFor<ConductForm>();
            Do("tap Late to class");
            WaitFor<ConductDetailForm>();
        }

        [Fact]
        public void TheFilterNeedsATypeAndSendsItWithTheDates()
        {
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Late to class")), Phone.Screen);
            Do("tap Search Conducts");
            Assert.Contains("Please select conduct type", Do("tap Search"));
            // The refused search sent nothing, so the log still holds only the first load.
            Assert.Single(Requests("api/Conduct/StudentConducts"));

            Do("type \"Select Conduct Type\" Merit");
            Do("type \"From Date\" 2026-12-01");
            Do("type \"To Date\" 2026-12-12");
            Do("tap Search");
            // The wait covers both the second request and the redraw, because the request can be
            // logged before the old list is replaced.
            Assert.True(Phone.WaitUntil(() => Requests("api/Conduct/StudentConducts").Count == 2 && !Phone.Screen.Contains("Late to class")), Phone.Screen);
            Assert.Contains("Helping a classmate", Phone.Screen);
            var request = Requests("api/Conduct/StudentConducts").Last();
            Assert.Equal("2026-12-01", request.Query["fromDate"]);
            Assert.Equal("2026-12-12", request.Query["toDate"]);
            Assert.Equal("1", request.Query["conductTypeId"]);
        }
    }
}
