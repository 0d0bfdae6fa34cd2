/*
 * Checks the COVID test list and the add form, opened straight by form name after login. The
 * constructor registers two tests for student 101, one with a document and one positive without a
 * document, plus a successful save answer, and waits for the positive test to be drawn. AddTest
 * fills the add form, choosing a result only when asked and picking a new temp file through the
 * picker variable, then saves. The tests cover posting a new test, refusing one with no result,
 * opening a test's document and checking the filter's date range.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.CovidTest;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class CovidTestTests : AppTest
    {
        public CovidTestTests()
        {
            Answer("api/CovidTest/TestDetails", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
              { ""TestId"": 1, ""PersonName"": ""Sara Ahmed"", ""IsPositive"": false, ""TestDate"": ""2026-12-07T00:00:00"", ""FileName"": ""pcr.pdf"", ""FilePath"": ""files/pcr.pdf"" },
              { ""TestId"": 2, ""PersonName"": ""Sara Ahmed"", ""IsPositive"": true, ""TestDate"": ""2026-11-16T00:00:00"" } ] } ]");
            Answer("api/CovidTest/SaveTestDetails", @"[ { ""answer"": { ""Success"": true, ""Message"": ""The test details have been saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open TestDetailsForm");
            WaitFor<TestDetailsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Sara Ahmed | Test Result : Positive | November 16, 2026")), Phone.Screen);
        }

        /// <summary>Fills a new test of the child; the result and the file only when asked.</summary>
        void AddTest(bool withResult)
        {
            Do("tap button");
            WaitFor<AddTestDetailsForm>();
            Do("type Select Child");
            if (withResult)
                Do("tap Negative");
            Do("type \"Test Location\" School clinic");
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, System.IO.Path.GetTempFileName());
            // GetTempFileName creates a file ending in .tmp, so the picked row is recognised by
            // that extension.
            Assert.Contains(".tmp", Do("tap Select File"));
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, null);
            Do("tap Save");
        }

        [Fact]
        public void TheListLoadsAndANewTestIsPostedWithItsValuesAndFile()
        {
            Assert.Contains("- Sara Ahmed | Test Result : Negative | December 07, 2026", Phone.Screen);
            AddTest(withResult: true);
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The test details have been saved.")), Phone.Screen);
            var query = Requests("api/CovidTest/SaveTestDetails").Single().Query;
            // The date defaults to today, the child's id and name come from the selection, and the
            // result is the tapped option.
            Assert.Equal(new[] { "101", "Sara Ahmed", "Negative", System.DateTime.Today.ToString("yyyy-MM-dd"), "School clinic" },
                new[] { query["studentId"], query["personName"], query["testResult"], query["testDate"], query["testLocation"] });
            // Only the extension of the file name is checked, since the temp file's name differs
            // on each run.
            Assert.EndsWith(".tmp", query["fileName"]);
            Do("tap OK");
            WaitFor<TestDetailsForm>();
            // Dismissing the confirmation reloads the list, which gives the second request.
            Assert.True(Phone.WaitUntil(() => Requests("api/CovidTest/TestDetails").Count == 2));
        }

        [Fact]
        public void ATestWithoutAResultIsRefusedWithNoRequest()
        {
            AddTest(withResult: false);
            // The result is the only field left empty, and its required-field message stops the
            // save.
            Assert.Contains("This field is required.", Phone.Screen);
            Assert.Empty(Requests("api/CovidTest/SaveTestDetails"));
        }

        [Fact]
        public void ATappedTestShowsItsDocumentWhichOpens()
        {
            Answer("files/pcr.pdf", @"[ { ""answer"": ""Negative."" } ]");
            // Tapping a row's date expands it to show a Document entry, which only the test with a
            // file has.
            Assert.Contains("December 07, 2026 | Document", Do("tap December 07, 2026"));
            Do("tap Document");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("preview: " + System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "pelriTia.MobileApp", "Downloads", "pcr.pdf"))), Phone.Screen);
        }

        [Fact]
        public void TheFilterNarrowsTheListToItsDatesInOrder()
        {
            Do("tap Search");
            Do("type \"From Date\" 2026-12-01");
            Do("type \"To Date\" 2026-11-30");
            // A to-date before the from-date is refused with a message.
            Assert.Contains("From Date should be less than To Date", Do("tap Search"));
            Do("type \"To Date\" 2026-12-31");
            Do("tap Search");
            // The registered answer ignores the date range, so the older test dropping out shows
            // that the app itself narrows the list.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("December 07, 2026") && !Phone.Screen.Contains("November 16, 2026")), Phone.Screen);
        }
    }
}
