/*
 * Drives the cashless card screens through the test phone against canned portal answers. The
 * constructor registers card and bill answers for student 101, logs in, opens the card screen from
 * the menu and waits until the statement is drawn, so every test starts on that screen. The tests
 * check how the balance and statement lines are shown, that only a line with a transaction id
 * fetches its bill, and that the daily-limit editor checks its values before posting and reloads
 * the card once the confirmation is dismissed.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class CampusKeyTests : AppTest
    {
        public CampusKeyTests()
        {
            // The top-up line has a null TransactionId, which the second test relies on to show
            // that such a line fetches no bill.
            Answer("api/CampusKey/CardDetails", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": {
                ""CardNumber"": ""CK-1"", ""Balance"": 145.5, ""DailyLimit"": 30, ""MinimumBalance"": 10, ""StatementLines"": [
                { ""TransactionId"": ""B-1"", ""TransactionDate"": ""2026-12-10T10:15:00"", ""CashlessTransactionTypeName"": ""Canteen"", ""Amount"": -12.5 },
                { ""TransactionId"": null, ""TransactionDate"": ""2026-12-09T08:00:00"", ""CashlessTransactionTypeName"": ""Top-up"", ""Amount"": 100 } ] } } ]");
            Answer("api/CampusKey/TransactionDetails", @"[ { ""when"": { ""transactionId"": ""B-1"" }, ""answer"": [
                { ""ItemDescription"": ""Chicken wrap"", ""Quantity"": 1, ""Price"": 8.5, ""BalanceAmount"": 8.5 },
                { ""ItemDescription"": ""Orange juice"", ""Quantity"": 2, ""Price"": 2, ""BalanceAmount"": 4 } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Cashless Campus");
            WaitFor<CampusKeyForm>();
            // Waiting for the top-up line means the card answer has been drawn before any test
            // reads Phone.Screen, so the first test can assert without waiting.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Top-up")), Phone.Screen);
        }

        [Fact]
        public void TheCardShowsItsBalanceLimitAndStatementLines()
        {
            Assert.Contains("Balance 145.5 AED", Phone.Screen);
            Assert.Contains("Daily Limit 30 AED", Phone.Screen);
            Assert.Contains("- 10 Dec 2026 | Canteen | -12.5", Phone.Screen);
            Assert.Contains("- 09 Dec 2026 | Top-up | 100", Phone.Screen);
        }

        [Fact]
        public void ALineWithATransactionOpensItsBillAndOneWithoutDoesNothing()
        {
            Do("tap Top-up");
            Assert.IsType<CampusKeyForm>(CurrentForm);
            Assert.Empty(Requests("api/CampusKey/TransactionDetails"));

            Do("tap Canteen");
            WaitFor<CampusKeyDetailsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Orange juice | 2 | 2 | 4")), Phone.Screen);
            Assert.Contains("Bill No.B-1", Phone.Screen);
            // The total quantity is the sum of the item quantities: 1 for the wrap plus 2 for the
            // juice gives 3.
            Assert.Contains("Total Quantity : 3", Phone.Screen);
            Do("back");
            WaitFor<CampusKeyForm>();
        }

        [Fact]
        public void ANewDailyLimitIsPostedAndOneOutOfRangeIsRefusedWithoutARequest()
        {
            Answer("api/CampusKey/SaveDailyLimit", @"[ { ""answer"": { ""Success"": true, ""Message"": ""The daily limit has been updated."" } } ]");
            Do("tap Edit Daily Limit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("DailyLimit: 30")), Phone.Screen);
            // A zero daily limit and, below, a negative minimum balance are both refused with the
            // same message, and neither attempt posts anything.
            Do("type DailyLimit 0");
            Do("tap Save");
            Assert.Contains("Enter a daily limit above 0 and a minimum balance of 0 or more.", Phone.Screen);
            Do("type DailyLimit 40");
            Do("type MinBalance -1");
            Do("tap Save");
            Assert.Empty(Requests("api/CampusKey/SaveDailyLimit"));

            Do("type MinBalance 5");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The daily limit has been updated.")), Phone.Screen);
            var request = Requests("api/CampusKey/SaveDailyLimit").Single();
            // The query carries the typed values, 40 and 5, not the loaded 30 and 10.
            Assert.Equal(new[] { "101", "40", "5" }, new[] { "studentId", "dailyLimit", "minimumBalance" }.Select(k => request.Query[k]));
            Do("tap OK");
            // Dismissing the confirmation reloads the card, so its answer has now been requested
            // twice: once on opening and once after saving.
            Assert.True(Phone.WaitUntil(() => Requests("api/CampusKey/CardDetails").Count == 2));
            Assert.DoesNotContain("DailyLimit:", Phone.Screen);
        }
    }
}
