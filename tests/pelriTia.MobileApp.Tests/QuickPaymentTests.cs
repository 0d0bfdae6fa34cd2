/*
 * Exercises the quick payment, cheque replacement, miscellaneous payment and top-up history
 * screens, each opened directly after login. Open registers the list answers of every module, plus
 * a PayNow answer per module that points to that module's gateway, so one helper serves every test
 * whichever form it opens. Tests either follow Pay Now to the payment web view and check the query
 * sent to PayNow, or check that a refused form records no PayNow request.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class QuickPaymentTests : AppTest
    {
        /// <summary>Logs in with the answers of the module's routes and opens the form, as a deep link would.</summary>
        void Open(string formName, string shown)
        {
            LogIn();
            WaitFor<HomeForm>();
            // Quick payment history is answered only for child 101; the form shows it after
            // Payment History is tapped.
            Answer("api/QuickPayment/PaymentHistory", "[ { \"when\": { \"studentId\": \"101\" }, \"answer\": [ { \"OrderId\": \"QP-1\", \"Amount\": 150 }, { \"OrderId\": \"QP-2\", \"Amount\": 75 } ] } ]");
            Answer("api/ChequeReplacement/PendingCheques", "[ { \"when\": { \"studentId\": \"101\" }, \"answer\": [ { \"ReceiptNo\": \"RC-1\", \"Amount\": 2250 } ] } ]");
            // Dishonoured cheques carry an extra charge and have no when clause, so any query
            // receives them.
            Answer("api/ChequeReplacement/DishonouredCheques", "[ { \"answer\": [ { \"ReceiptNo\": \"RC-2\", \"Amount\": 1200, \"ExtraCharge\": 100 } ] } ]");
            Answer("api/ChequeReplacement/History", "[ { \"answer\": [ { \"ReceiptNo\": \"RC-0\", \"Amount\": 900 } ] } ]");
            Answer("api/MiscellaneousPayment/Proformas", "[ { \"when\": { \"studentId\": \"101\" }, \"answer\": [ { \"ProformaId\": \"PF-1\", \"Description\": \"Lost book\", \"TotalAmount\": 42 }, { \"ProformaId\": \"PF-2\", \"Description\": \"Science kit\", \"TotalAmount\": 63 } ] } ]");
            Answer("api/Topup/History", "[ { \"when\": { \"studentId\": \"101\" }, \"answer\": [ { \"OrderId\": \"TU-1\", \"Amount\": 200 }, { \"OrderId\": \"TU-2\", \"Amount\": 100 } ] } ]");
            // Each module's PayNow returns its own gateway route with order ORD-1, which
            // AssertPaymentPageOpens compares with the web view address.
            foreach (var module in new[] { "QuickPayment", "ChequeReplacement", "MiscellaneousPayment" })
                Answer("api/" + module + "/PayNow", "[ { \"answer\": \"api/" + module + "/Gateway?orderNumber=ORD-1\" } ]");
            Do("open " + formName);
            // The wait is for text that only the loaded list shows, since the form renders before
            // its data arrives.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains(shown)), Phone.Screen);
        }

        void AssertPaymentPageOpens(string module)
        {
            WaitFor<PaymentWebViewForm>();
            // EndsWith lets the web view address carry any base before the module's gateway route.
            Assert.EndsWith("api/" + module + "/Gateway?orderNumber=ORD-1", ((PaymentWebViewForm)CurrentForm).WebViewUrl);
        }

        [Fact]
        public void QuickPaymentShowsTheHistoryAndPaysTheAmountAtThePortalsAddress()
        {
            Open("QuickPaymentForm", "Payment History");
            Do("tap Payment History");
            Assert.Contains("QP-2", Phone.Screen);
            Do("type \"Enter Reason\" Art club");
            Do("type \"Enter Amount\" 120");
            // The quick payment gateway redirects to the online payment success route with a new
            // order, QP-9. The receipt is therefore fetched from the online payment module for
            // that order.
            Answer("api/QuickPayment/Gateway", "[ { \"when\": { \"orderNumber\": \"ORD-1\" }, \"status\": 302, \"answer\": \"/api/OnlinePayment/PaymentSuccess?orderId=QP-9\" } ]");
            Answer("api/OnlinePayment/TaxReceipt", "[ { \"when\": { \"orderId\": \"QP-9\" }, \"answer\": { \"OrderId\": \"QP-9\", \"Amount\": 120 } } ]");
            Do("tap Pay Now");
            WaitFor<TaxReceiptForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your online reference is : QP-9")), Phone.Screen);
            var query = Requests("api/QuickPayment/PayNow")[0].Query;
            // PayNow receives the child's id, the typed reason and the typed amount as query
            // values.
            Assert.Equal(new[] { "101", "Art club", "120" }, new[] { query["studentId"], query["reason"], query["amount"] });
        }

        [Fact]
        public void QuickPaymentRefusesAnEmptyReasonAndAnAmountOfNothingOrZeroWithNoRequest()
        {
            Open("QuickPaymentForm", "Payment History");
            Do("tap Pay Now");
            // Reason is checked first: with both fields empty, only the reason error shows, and OK
            // dismisses it.
            Assert.Contains(TextResource.QuickPaymentReasonErrorMessage, Phone.Screen);
            Do("tap OK");
            Do("type \"Enter Reason\" Art club");
            // Both an empty amount and zero must bring the amount error.
            foreach (var amount in new[] { "", "0" })
            {
                Do("type \"Enter Amount\" " + amount);
                Do("tap Pay Now");
                Assert.Contains(TextResource.QuickPaymentAmountErrorMessage, Phone.Screen);
                Do("tap OK");
            }
            Assert.Empty(Requests("api/QuickPayment/PayNow"));
        }

        [Fact]
        public void ChequeReplacementPaysThePickedChequesTotalAndShowsTheHistory()
        {
            Open("ChequeReplacementForm", "RC-2");
            Assert.Contains("RC-1", Phone.Screen);
            // The first checkbox belongs to pending cheque RC-1, so the total becomes its 2250.
            Do("tap checkbox");
            Assert.Contains("Total Amount : 2250", Phone.Screen);
            Do("tap Pay Now");
            AssertPaymentPageOpens("ChequeReplacement");
            // receiptNos carries the numbers of the ticked cheques.
            Assert.Equal("RC-1", Requests("api/ChequeReplacement/PayNow")[0].Query["receiptNos"]);
            // Back leaves the web view for the cheque form, where History loads past replacements.
            Do("back");
            Do("tap History");
            Assert.Contains("RC-0", Phone.Screen);
        }

        [Fact]
        public void MiscellaneousPaymentPaysThePickedFees()
        {
            Open("MiscellaneousPaymentForm", "Science kit");
            // Ticking the first proforma sends its id and its total of 42 as the amount.
            Do("tap checkbox");
            Do("tap Pay Now");
            AssertPaymentPageOpens("MiscellaneousPayment");
            var query = Requests("api/MiscellaneousPayment/PayNow")[0].Query;
            Assert.Equal(new[] { "PF-1", "42" }, new[] { query["proformaIds"], query["amount"] });
        }

        /// <summary>The first rows' boxes are hidden or off: the tap ticks nothing, and Pay Now is refused.</summary>
        [Fact]
        public void NothingPickedIsRefusedWithNoRequest()
        {
            Open("QuickPaymentForm", "Payment History");
            // These answers replace those from Open. The cheque and miscellaneous forms opened
            // below therefore load rows whose boxes are hidden or disabled.
            Answer("api/ChequeReplacement/PendingCheques", "[ { \"answer\": [ { \"ReceiptNo\": \"RC-1\", \"Amount\": 2250, \"IsPendingCheckBoxVisible\": false } ] } ]");
            Answer("api/ChequeReplacement/DishonouredCheques", "[ { \"answer\": [ { \"ReceiptNo\": \"RC-2\", \"Amount\": 1200, \"IsBounceCheckBoxEnabled\": false } ] } ]");
            Answer("api/MiscellaneousPayment/Proformas", "[ { \"answer\": [ { \"ProformaId\": \"PF-1\", \"Description\": \"Science kit\", \"TotalAmount\": 63, \"IsCheckBoxEnabled\": false } ] } ]");
            Do("open ChequeReplacementForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("RC-2")), Phone.Screen);
            // The first box here cannot be ticked, so Pay Now finds nothing picked.
            Do("tap checkbox");
            Do("tap Pay Now");
            Assert.Contains(TextResource.SelectItemToPayMessage, Phone.Screen);
            Do("tap OK");
            Do("open MiscellaneousPaymentForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Science kit")), Phone.Screen);
            Do("tap checkbox");
            Do("tap Pay Now");
            Assert.Contains(TextResource.SelectItemToPayMessage, Phone.Screen);
            Assert.Empty(Requests("api/ChequeReplacement/PayNow"));
            Assert.Empty(Requests("api/MiscellaneousPayment/PayNow"));
        }

        [Fact]
        public void TheTopupHistoryShowsTheTopups()
        {
            Open("TopupHistoryForm", "TU-1");
            Assert.Contains("TU-2", Phone.Screen);
        }
    }
}
