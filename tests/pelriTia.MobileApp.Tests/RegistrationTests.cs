/*
 * Tests the registration module. It covers the re-registration and transport choices on each
 * child's card, paying a card's fees through the online payment form, and opening a paid child's
 * receipt. It also covers the family, new child and KG step forms. The constructor registers the
 * part, save and registration answers and logs in, so every test starts on the home screen with
 * them in place. Tests that need payment routes add those answers before opening the form. The
 * registration data holds existing, next-year and new children, and tests move between those tabs,
 * checking fees, grades and each saved query.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class RegistrationTests : AppTest
    {
        public RegistrationTests()
        {
            // Parts are answered by name. The father part has a prefilled required first name and
            // an empty optional occupation. The child part has an empty required name. Any other
            // part gets an empty list.
            Answer("api/Registration/Part", @"[
              { ""when"": { ""part"": ""Father"" }, ""answer"": [ { ""Name"": ""FirstName"", ""Caption"": ""First Name"", ""Value"": ""Ahmed"", ""IsRequired"": true },
                                                            { ""Name"": ""Occupation"", ""Caption"": ""Occupation"", ""Value"": """", ""IsRequired"": false } ] },
              { ""when"": { ""part"": ""ChildGeneral"" }, ""answer"": [ { ""Name"": ""FirstName"", ""Caption"": ""Child Name"", ""Value"": """", ""IsRequired"": true } ] },
              { ""answer"": [] } ]");
            Answer("api/Registration/SavePart", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Saved."" } } ]");
            // The registration data is answered only for userRefId 501. Child 101 is paid and has
            // a receipt number, while child 102 is re-registered, so their checkboxes behave
            // differently. Child 101 also appears among the next-year children.
            Answer("api/Registration/Registration", @"[ { ""when"": { ""userRefId"": ""501"" }, ""answer"": {
                ""ShowRegistrationFees"": true, ""ShowTransportationDeposit"": true, ""RegistrationInstructions"": ""Pay before January."",
                ""ExistingStudents"": [
                  { ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed"", ""ClassName"": ""5A"", ""GradeName"": ""Grade 5"", ""CurrentYearFeesAmount"": 1500,
                    ""TransportationFeeMessage"": ""Bus deposit"", ""TransportationFees"": 500, ""IsPaid"": true, ""ReceiptNumber"": ""R-1"" },
                  { ""StudentId"": ""102"", ""StudentName"": ""Omar Ahmed"", ""ClassName"": ""3B"", ""GradeName"": ""Grade 3"", ""CurrentYearFeesAmount"": 1200,
                    ""ReRegistrationMessage"": ""Re-register Omar"", ""IsReRegistered"": true } ],
                ""NextYearStudents"": [ { ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed (next year)"", ""NextGradeName"": ""Grade 6"", ""FeesAmount"": 2000, ""IsReRegistered"": true } ],
                ""NewStudents"": [ { ""StudentId"": ""N-1"", ""StudentName"": ""Layla Ahmed"", ""NextGradeName"": ""KG 1"", ""FeesAmount"": 2500 } ] } } ]");
            Answer("api/Registration/SaveChoice", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Choice saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        void OpenRegistration()
        {
            Do("open RegistrationForm");
            WaitFor<RegistrationForm>();
            // Waiting for the second child's name shows the existing children have loaded.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Omar Ahmed")), Phone.Screen);
        }

        [Fact]
        public void TheRegistrationListsTheChildrenWithTheirFeesAndPostsAReRegistrationChoice()
        {
            OpenRegistration();
            Do("tap Omar Ahmed");
            // The card shows the current year's fees, 1200 for child 102.
            Assert.Contains("Registration Fees : 1200", Phone.Screen);
            // The box starts checked because the child is re-registered, so tapping clears it and
            // the saved choice is false.
            Do("tap ReRegistrationCheckBoxChecked");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Choice saved.")), Phone.Screen);
            var request = Requests("api/Registration/SaveChoice").Single();
            Assert.Equal(new[] { "102", "ReRegistration", "false" }, new[] { "studentId", "choice", "selected" }.Select(k => request.Query[k]));
            Do("tap OK");
            // Dismissing the saved message reloads the registration, which makes a second
            // registration request.
            Assert.True(Phone.WaitUntil(() => Requests("api/Registration/Registration").Count == 2));

            Do("tap Next Year");
            // Next Year shows the instructions, which back dismisses before the next-year card is
            // tapped.
            Assert.Contains("Pay before January.", Phone.Screen);
            Do("back");
            Do("tap Sara Ahmed (next year)");
            Assert.Contains("Next Grade : Grade 6", Phone.Screen);
            // The next-year card shows the next year's fees, 2000, not the current year's 1500.
            Assert.Contains("Registration Fees : 2000", Phone.Screen);
            Do("tap New");
            Assert.Contains("Layla Ahmed", Phone.Screen);
        }

        [Fact]
        public void ACardsPayNowShowsThatChildsInvoices()
        {
            // Invoices are answered only for child 102. Any other child gets an empty list, so the
            // second lookup still loads.
            Answer("api/OnlinePayment/PendingInvoices", @"[ { ""when"": { ""studentId"": ""102"" }, ""answer"": [ { ""InvoiceNumber"": ""INV-2001"", ""HeaderText"": ""Omar's registration"", ""TotalAmount"": 1200 } ] },
              { ""answer"": [] } ]");
            Answer("api/OnlinePayment/PaymentHistory", @"[ { ""answer"": [] } ]");
            OpenRegistration();
            Do("tap Omar Ahmed");
            Do("tap Pay Now");
            WaitFor<OnlinePaymentForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Omar's registration")), Phone.Screen);
            // Pay Now on a card passes that card's child id to the invoice list.
            Assert.Equal("102", Requests("api/OnlinePayment/PendingInvoices").Single().Query["studentId"]);

            Do("back");
            WaitFor<RegistrationForm>();
            Do("tap Next Year");
            Do("back");
            Do("tap Sara Ahmed (next year)");
            // #3 taps the third matching Pay Now on screen; the second invoice request then
            // carries child 101.
            Do("tap Pay Now #3");
            WaitFor<OnlinePaymentForm>();
            Assert.True(Phone.WaitUntil(() => Requests("api/OnlinePayment/PendingInvoices").Count == 2));
            Assert.Equal("101", Requests("api/OnlinePayment/PendingInvoices")[1].Query["studentId"]);
        }

        [Fact]
        public void APaidChildsChoiceStaysAndItsReceiptOpens()
        {
            OpenRegistration();
            Do("tap Sara Ahmed");
            // The child is already paid, so tapping the transport box saves no choice.
            Do("tap TransportationFeeCheckBoxChecked");
            Assert.Empty(Requests("api/Registration/SaveChoice"));
            // View Receipt fetches the tax receipt for the child's receipt number, R-1.
            Do("tap View Receipt");
            Assert.True(Phone.WaitUntil(() => Requests("api/OnlinePayment/TaxReceipt").Count == 1));
            Assert.Equal("R-1", Requests("api/OnlinePayment/TaxReceipt")[0].Query["orderId"]);
        }

        [Fact]
        public void AFamilyStepSavesWhatWasTypedAndRefusesAnEmptyRequiredField()
        {
            Do("open UpdateFamilyDetailsForm");
            Do("tap fatherButton");
            WaitFor<FatherDetailsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("First Name: Ahmed")), Phone.Screen);
            // Typing nothing clears the prefilled required first name. Save is then refused with
            // the field's caption in the message, and nothing is posted.
            Do("type \"First Name\" ");
            Do("tap Save");
            Assert.Contains("Please enter First Name.", Phone.Screen);
            Assert.Empty(Requests("api/Registration/SavePart"));

            Do("tap OK");
            Do("type \"First Name\" Ahmad");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Saved.")), Phone.Screen);
            var request = Requests("api/Registration/SavePart").Single();
            // SavePart's query holds the part name and one value per field name, including the
            // empty optional occupation.
            Assert.Equal(new[] { "Father", "Ahmad", "" }, new[] { "part", "FirstName", "Occupation" }.Select(k => request.Query[k]));
        }

        [Fact]
        public void ANewChildStepSaves()
        {
            Do("open AddNewChildForm");
            Do("tap generalDetailsButton");
            WaitFor<AddNewChildGeneralForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Child Name")), Phone.Screen);
            Do("type \"Child Name\" Layla");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Saved.")), Phone.Screen);
            // Field values are sent under the field's Name, not its Caption.
            Assert.Equal("Layla", Requests("api/Registration/SavePart").Single().Query["FirstName"]);
        }

        [Fact]
        public void KGInformationOpensItsThreeParts()
        {
            // Each button opens its part form, and back returns to the KG information form before
            // the next button is tapped.
            Do("open KGInformationForm");
            Do("tap familySummaryButton");
            WaitFor<KGFamilySummaryForm>();
            Do("back");
            WaitFor<KGInformationForm>();
            Do("tap generalInformationButton");
            WaitFor<KGGeneralInformationForm>();
            Do("back");
            WaitFor<KGInformationForm>();
            Do("tap informationforKGButton");
            WaitFor<KGInformationforKGForm>();
            Assert.Contains("Information for KG", Phone.Screen);
        }
    }
}
