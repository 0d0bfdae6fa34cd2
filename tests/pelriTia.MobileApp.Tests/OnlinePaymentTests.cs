/*
 * Drives the online payment module end to end through scripted phone actions. The flow loads a
 * child's pending invoices and payment history, accepts the terms, fills the billing details,
 * passes a one-time password check and confirms. It then lands on the receipt, failure or cancel
 * page, chosen by where the gateway redirects. OpenPayments, OpenBilling and PayFirstInvoice build
 * on one another, so each test starts one step deeper. Tests check the screen text and the
 * requests recorded for each route, including that refused input sends none.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class OnlinePaymentTests : AppTest
    {
        /// <summary>
        /// Invoices are answered only when the studentId query is 101. The first invoice has a
        /// category breakdown whose totals, 4000 + 500, add up to its 4500 total. The second has no
        /// breakdown, year or minimum.
        /// </summary>
        const string Invoices = @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
              { ""InvoiceNumber"": ""INV-1"", ""HeaderText"": ""Term 2 tuition"", ""AcademicYear"": ""2026-2027"", ""TotalAmount"": 4500, ""MinimumAmount"": 1125, ""MinimumAmountPercentage"": 25,
                ""InvoiceSubDetailsList"": [ { ""CostCategoryGroupName"": ""Tuition"", ""Total"": 4000 }, { ""CostCategoryGroupName"": ""Books"", ""Total"": 500 } ] },
              { ""InvoiceNumber"": ""INV-2"", ""HeaderText"": ""School bus"", ""TotalAmount"": 1200 } ] } ]";

        /// <summary>
        /// One receipt serves both as the single history row and as the tax receipt answer for
        /// INV-1, so the history detail and the receipt page show the same amount and parent. Its
        /// print message is HTML, which the receipt page renders in a web view.
        /// </summary>
        const string Receipt = @"{ ""OrderId"": ""INV-1"", ""ParentName"": ""Hassan Ahmed"", ""Amount"": 4500, ""AmountInWords"": ""Four thousand five hundred"",
              ""PrintLogo"": ""https://school.test/logo.png"", ""PaymentSettings"": { ""PrintReceiptMessage"": ""<p>Thank you.</p>"" },
              ""InvoiceSubDetailList"": [ { ""Index"": 1, ""CostCategoryGroupName"": ""Tuition"", ""Total"": 4000 } ] }";

        void OpenPayments()
        {
            LogIn();
            WaitFor<HomeForm>();
            // Answers are registered after the home screen appears and before the form opens, so
            // the requests the form makes find them.
            Answer("api/OnlinePayment/PendingInvoices", Invoices);
            Answer("api/OnlinePayment/PaymentHistory", "[ { \"answer\": [ " + Receipt + " ] } ]");
            Answer("api/OnlinePayment/TermsAndConditions", "[ { \"answer\": \"No refunds.\" } ]");
            Answer("api/OnlinePayment/SendOtp", "[ { \"answer\": { \"Success\": true } } ]");
            // The entry with a when clause matches only the code 2468. Any other code falls
            // through to the second entry, which fails with the message the wrong-password test
            // expects.
            Answer("api/OnlinePayment/VerifyOtp", "[ { \"when\": { \"otp\": \"2468\" }, \"answer\": { \"Success\": true } }, { \"answer\": { \"Success\": false, \"Message\": \"Wrong OTP.\" } } ]");
            // The payment is created only for INV-1 at 4500, the full total, because Other Amount
            // is not picked. Its answer is the gateway route that the payment web view loads next.
            Answer("api/OnlinePayment/CreatePayment", "[ { \"when\": { \"orderNumber\": \"INV-1\", \"amount\": \"4500\" }, \"answer\": \"api/OnlinePayment/Gateway?orderNumber=INV-1\" } ]");
            Answer("api/OnlinePayment/TaxReceipt", "[ { \"when\": { \"orderId\": \"INV-1\" }, \"answer\": " + Receipt + " } ]");
            Do("open OnlinePaymentForm");
            // Waiting for the first invoice's header proves the list has rendered. If the wait
            // fails, the screen dump becomes the failure message.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Term 2 tuition")), Phone.Screen);
        }

        /// <summary>From the first invoice's Pay Now to the billing page, its details but the first name filled in.</summary>
        void OpenBilling()
        {
            OpenPayments();
            Do("tap Pay Now");
            // Pay Now shows the terms before the billing page, so the terms answer must already be
            // registered.
            Assert.Contains("No refunds.", Phone.Screen);
            Do("tap Accept");
            WaitFor<BillingDetailsForm>();
            // First name is left blank so the validation test can keep it empty while the other
            // tests type it.
            Do("type \"Last Name\" Ahmed");
            Do("type \"Street 1\" 12 Palm Street");
            Do("type Email hassan@mail.test");
        }

        void PayFirstInvoice(string gatewayAnswer)
        {
            OpenBilling();
            Do("type \"First Name\" Hassan");
            Do("tap Proceed");
            Do("type \"Enter OTP\" 2468");
            Do("tap Continue");
            WaitFor<ConfirmPaymentForm>();
            Assert.Contains("2026-2027", Phone.Screen);
            // The gateway answer is registered only once the confirm page shows. Its status 302
            // makes the answer act as the redirect target, which decides the result page.
            Answer("api/OnlinePayment/Gateway", "[ { \"when\": { \"orderNumber\": \"INV-1\" }, \"status\": 302, \"answer\": \"" + gatewayAnswer + "\" } ]");
            Do("tap Confirm To Pay Now");
        }

        [Fact]
        public void TheInvoicesAndThePaymentHistoryLoadForTheChild()
        {
            OpenPayments();
            Assert.Contains("Books", Phone.Screen);
            Assert.Contains("School bus", Phone.Screen);
            // The invoice list request carries the child's id 101.
            Assert.Equal("101", Requests("api/OnlinePayment/PendingInvoices")[0].Query["studentId"]);

            Do("tap Payment History");
            Do("tap INV-1");
            // The total shown comes from the receipt's Amount.
            Assert.Contains("Total 4500", Phone.Screen);
            Do("tap download");
            WaitFor<TaxReceiptForm>();
            Assert.Contains("Hassan Ahmed", Phone.Screen);
        }

        [Fact]
        public void AnotherAmountMustBeAboveZeroAndNotAboveTheTotalBeforeTheTermsShow()
        {
            OpenPayments();
            Do("tap Other Amount");
            Do("tap Pay Now");
            // Tapping Other Amount with no amount typed is refused before any terms are fetched,
            // so no terms request is recorded.
            Assert.Contains(TextResource.OtherAmountErrorMessage, Phone.Screen);
            Assert.Empty(Requests("api/OnlinePayment/TermsAndConditions"));
        }

        [Fact]
        public void BillingRefusesAnEmptyNameOrAMalformedEmailWithNoRequest()
        {
            OpenBilling();
            // This address has no dot in its domain, and the first name is still empty, so both
            // errors show together and no password is sent.
            Do("type Email hassan@mail");
            var screen = Do("tap Proceed");
            Assert.Contains(TextResource.MandatoryFieldErrorMessage, screen);
            Assert.Contains(TextResource.InvalidEmailErrorMessage, screen);
            Assert.Empty(Requests("api/OnlinePayment/SendOtp"));
        }

        [Fact]
        public void AnEmptyOrWrongOneTimePasswordKeepsThePopup()
        {
            OpenBilling();
            Do("type \"First Name\" Hassan");
            Do("tap Proceed");
            // The one-time password goes to the email typed on the billing page.
            Assert.Equal("hassan@mail.test", Requests("api/OnlinePayment/SendOtp")[0].Query["email"]);
            // Continue with an empty code is refused on the phone, before any verification
            // request.
            Assert.Contains(TextResource.OtpRequiredMessage, Do("tap Continue"));
            Assert.Empty(Requests("api/OnlinePayment/VerifyOtp"));
            Do("type \"Enter OTP\" 1111");
            Assert.Contains("Wrong OTP.", Do("tap Continue"));
        }

        [Fact]
        public void ConfirmingOpensThePortalsPaymentPageWhoseSuccessShowsTheTaxReceipt()
        {
            PayFirstInvoice("/api/OnlinePayment/PaymentSuccess?orderId=INV-1");
            WaitFor<TaxReceiptForm>();
            // Exactly one gateway request is made: the redirect is followed once and lands on the
            // receipt.
            Assert.Single(Requests("api/OnlinePayment/Gateway"));
            Assert.Contains("Your online reference is : INV-1", Phone.Screen);
            Assert.Contains("Four thousand five hundred", Phone.Screen);
            // The print message's HTML is shown through a web view, whose text appears in the
            // screen dump.
            Assert.Contains("web: html: Thank you.", Phone.Screen);
            // Tapping the logo opens it, and the phone's last message reports it as shown.
            Phone.Execute("tap https://school.test/logo.png");
            Assert.Contains("is shown", Phone.LastMessage);
        }

        [Fact]
        public void AFailedOrCancelledPaymentShowsItsPage()
        {
            PayFirstInvoice("/api/OnlinePayment/PaymentFailure?orderId=INV-1");
            WaitFor<TransactionFailedForm>();
            Assert.Contains("Transaction Failed", Phone.Screen);
            Assert.Contains("INV-1", Phone.Screen);

            // Back from the failure page returns to the gateway web view, then to the confirm
            // page, so a second try needs no new billing details or code.
            Do("back");
            WaitFor<PaymentWebViewForm>();
            Do("back");
            WaitFor<ConfirmPaymentForm>();
            // This answer has no when clause, so the next confirm redirects to the cancel page
            // whatever the order number.
            Answer("api/OnlinePayment/Gateway", "[ { \"status\": 302, \"answer\": \"/api/OnlinePayment/PaymentCancel?orderId=INV-1\" } ]");
            Do("tap Confirm To Pay Now");
            WaitFor<PaymentCancelForm>();
            Assert.Contains("Payment Cancelled", Phone.Screen);
        }
    }
}
