/*
 * Tests the report card screen reached from the menu, whose filter picks a year and a term before
 * searching. The constructor answers the active terms and the term-2 cards, then logs in. It waits
 * until the terms have been requested and the filter shows, so each test starts on an empty list.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class ReportCardTests : AppTest
    {
        public ReportCardTests()
        {
            Answer("api/ReportCard/ActiveTerms", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": {
                ""MarksReportCardActiveTermsList"": [ { ""TermId"": 1, ""TermName"": ""Term 1"" }, { ""TermId"": 2, ""TermName"": ""Term 2"" } ],
                ""SkillsReportCardActiveTermsList"": [ { ""TermId"": 1, ""TermName"": ""Term 1"" } ],
                ""AcademicYearList"": [ { ""ItemId"": ""2026"", ""ItemName"": ""2026-2027"" }, { ""ItemId"": ""2025"", ""ItemName"": ""2025-2026"" } ] } } ]");
            // Cards are answered only when termId is 2.
            Answer("api/ReportCard/ReportCards", @"[ { ""when"": { ""termId"": ""2"" }, ""answer"": [
                { ""ReportCardName"": ""Term 2 marks"", ""ReportCardUrl"": ""https://school.test/rc/t2.pdf"" },
                { ""ReportCardName"": ""Term 2 mid-term"", ""ReportCardUrl"": ""https://school.test/rc/t2m.pdf"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Report Cards");
            WaitFor<ReportCardForm>();
            Assert.True(Phone.WaitUntil(() => Requests("api/ReportCard/ActiveTerms").Any() && Phone.Screen.Contains("[ Filter ]")), Phone.Screen);
        }

        [Fact]
        public void TheFiltersSearchLoadsTheChosenTermsCardsAndACardOpens()
        {
            // Before any search, the list shows the no-data message.
            Assert.Contains(TextResource.NoDataFoundMessage, Phone.Screen);
            Do("tap Filter");
            Do("type \"Select Year\" 2025-2026");
            Do("type \"Select Term\" Term 2");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Term 2 mid-term")), Phone.Screen);
            var query = Requests("api/ReportCard/ReportCards").Single().Query;
            // The search sends the child, the chosen term's id, the marks report type and the
            // chosen year's ItemId, which is 2025 for the second year listed.
            Assert.Equal(new[] { "101", "2", "Marks", "2025" }, new[] { query["studentId"], query["termId"], query["reportType"], query["academicYearId"] });

            Do("tap Term 2 marks");
            WaitFor<WebViewForm>();
            Assert.Contains("web: https://school.test/rc/t2.pdf", Phone.Screen);
        }

        [Fact]
        public void SearchWithoutATermAsksForOneAndSendsNothingUntilTheFilterIsLeft()
        {
            Do("tap Filter");
            Assert.DoesNotContain("Please select term", Phone.Screen);
            // The term prompt appears only after a search without a term, and no card request is
            // sent.
            Assert.Contains("Please select term", Do("tap Search"));
            Assert.Empty(Requests("api/ReportCard/ReportCards"));

            // Leaving the filter with back drops the request for a term.
            Do("back");
            Assert.DoesNotContain("Please select term", Do("tap Filter"));
        }
    }
}
