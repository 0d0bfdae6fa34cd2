/*
 * Checks that the library form lists student 101's current loans first and shows a loan's fields
 * when its title is tapped. It also checks that the History tab replaces the loans with past
 * items. Both answers are keyed by studentId, and each holds one item with extra fields and one
 * with only a title.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Library;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class LibraryTests : AppTest
    {
        [Fact]
        public void TheLibraryShowsCurrentLoansAndSwitchesToHistory()
        {
            Answer("api/Library/CurrentHoldings", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
                { ""Title"": ""Charlotte's Web"", ""Classification"": ""Fiction"", ""DueDate"": ""2026-12-20"" }, { ""Title"": ""The Solar System"" } ] } ]");
            Answer("api/Library/History", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
                { ""Title"": ""Matilda"", ""ReturnDate"": ""2026-11-12"" }, { ""Title"": ""World Atlas"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open LibraryForm");
            WaitFor<LibraryForm>();
            // Waiting for the title-only loan shows the list is drawn, and the history must stay
            // hidden until its tab is chosen.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- The Solar System")), Phone.Screen);
            Assert.DoesNotContain("Matilda", Phone.Screen);
            Do("tap Charlotte's Web");
            Assert.Contains("Classification : Fiction", Phone.Screen);

            Do("tap History");
            Assert.Contains("- World Atlas", Phone.Screen);
            Assert.DoesNotContain("Charlotte's Web", Phone.Screen);
            Do("tap Matilda");
            // The return date appears in the same form the portal sent it.
            Assert.Contains("Return Date : 2026-11-12", Phone.Screen);
        }
    }
}
