/*
 * Checks the financial status screens against statement and receipt history answers.
 * OpenFinancialStatus registers both answers before logging in and walking the menu to the form.
 * The statement answers are keyed by studentId, while the history answer has no condition and so
 * serves every child. The tests cover the per-child statement and balance, the receipt detail
 * page, the empty texts, and a failing history request.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class FinancialStatusTests : AppTest
    {
        /// <summary>
        /// For student 101, the debit of 4500.00 and the credit of 3500.00 net to 1000.00, yet the
        /// screen must show the portal's 1250.00. The balance is therefore displayed as the portal
        /// sends it.
        /// </summary>
        const string Statement = @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""BalanceAmount"": 1250.00, ""CurrencyData"": { ""CurrencyCode"": ""AED"" }, ""StatementList"": [
              { ""FinancialStatementDate"": ""2026-09-01"", ""DocumentNumber"": ""INV-1001"", ""Description"": ""Tuition fee"", ""DebitAmount"": 4500.00 },
              { ""FinancialStatementDate"": ""2026-09-05"", ""DocumentNumber"": ""RCT-2001"", ""Description"": ""Payment received"", ""CreditAmount"": 3500.00 } ] } },
            { ""when"": { ""studentId"": ""102"" }, ""answer"": { ""BalanceAmount"": 400.00, ""CurrencyData"": { ""CurrencyCode"": ""AED"" }, ""StatementList"": [
              { ""FinancialStatementDate"": ""2026-10-02"", ""DocumentNumber"": ""INV-1102"", ""Description"": ""Uniform"", ""DebitAmount"": 100.00 } ] } } ]";

        /// <summary>
        /// One receipt carries cheque and bank fields for the detail page, and the other is a cash
        /// receipt with only the basic fields. Neither entry has a when, so both children get them.
        /// </summary>
        const string History = @"[ { ""answer"": [
              { ""ReceiptId"": ""RCT-2001"", ""ReceiptDate"": ""2026-09-05"", ""Description"": ""Tuition fee"", ""Amount"": 3500.00, ""DebitAmount"": 3500.00, ""PaymentMethod"": ""Cheque"", ""BankName"": ""Gulf Bank"", ""ChequeNumber"": ""004512"" },
              { ""ReceiptId"": ""RCT-1950"", ""ReceiptDate"": ""2026-06-20"", ""Description"": ""Registration fee"", ""Amount"": 500.00, ""PaymentMethod"": ""Cash"" } ] } ]";

        /// <summary>
        /// Answers must be passed in here because the form is opened at the end, after login. Later
        /// changes go through Answer directly.
        /// </summary>
        void OpenFinancialStatus(string statement, string history)
        {
            Answer("api/FinancialStatus/FinancialStatement", statement);
            Answer("api/FinancialStatus/StatementHistory", history);
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Financial Status");
            WaitFor<FinancialStatusForm>();
        }

        [Fact]
        public void TheStatementShowsTheChildsLinesAndBalanceAndFollowsTheChild()
        {
            OpenFinancialStatus(Statement, History);
            // Amounts print with two decimals, followed by the currency code.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your Current Balance: 1250.00 AED")), Phone.Screen);
            Assert.Contains("05 Sep 2026", Phone.Screen);
            // Line descriptions stay hidden until a line is tapped, so the dates drawn as day,
            // short month and year act as the handles.
            Assert.DoesNotContain("Tuition fee", Phone.Screen);
            Assert.Contains("Doc # : INV-1001 | Tuition fee | 4500.00", Do("tap 01 Sep 2026"));

            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your Current Balance: 400.00 AED")), Phone.Screen);
            Assert.Contains("02 Oct 2026", Phone.Screen);
            Assert.DoesNotContain("01 Sep 2026", Phone.Screen);
            // The last statement request carries 102, which shows that the switch fetched again
            // for the new child.
            Assert.Equal("102", Requests("api/FinancialStatus/FinancialStatement").Last().Query["studentId"]);
        }

        [Fact]
        public void AHistoryReceiptOpensItsDetails()
        {
            OpenFinancialStatus(Statement, History);
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("AED")), Phone.Screen);
            Do("tap Statement History");
            Assert.Contains("Receipt Date: 20 Jun 2026", Phone.Screen);
            // Tapping a receipt's date row reveals its description, amount, payment method and a
            // Details link, in that order.
            Assert.Contains("Tuition fee | 3500.00 | Cheque | Details", Do("tap Receipt Date: 05 Sep 2026"));
            Do("tap Details");
            WaitFor<StatementHistoryDetailsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Gulf Bank")), Phone.Screen);
            Assert.Contains("004512", Phone.Screen);
            Assert.Contains("RCT-2001", Phone.Screen);
        }

        [Fact]
        public void NoStatementOrReceiptsShowTheEmptyTextsAndAPortalFailureIsShown()
        {
            // A zero balance with no currency and empty lists for both the statement and the
            // history.
            OpenFinancialStatus(@"[ { ""answer"": { ""BalanceAmount"": 0, ""StatementList"": [] } } ]", "[ { \"answer\": [] } ]");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains(TextResource.NoDataFoundMessage)), Phone.Screen);
            Assert.Contains(TextResource.NoDataFoundMessage, Do("tap Statement History"));

            // Only the history request fails. Switching child fetches it again, and the status
            // code has to reach the screen.
            Answer("api/FinancialStatus/StatementHistory", "[ { \"status\": 500, \"answer\": \"down\" } ]");
            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500")), Phone.Screen);
        }
    }
}
