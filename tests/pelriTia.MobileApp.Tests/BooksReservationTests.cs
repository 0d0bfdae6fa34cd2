/*
 * Tests reserving school books for each child of the default parent. The constructor answers the
 * book lists per child, collection dates for the first child only and a successful save. It then
 * logs in, opens the reservation form by name and waits until the first child's second book is
 * shown, so every test starts on a loaded list.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.BooksReservation;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class BooksReservationTests : AppTest
    {
        public BooksReservationTests()
        {
            // Only the first child's answer carries a currency, which the total shows beside the
            // amount.
            Answer("api/BooksReservation/StudentBooks", @"[
              { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed"", ""Currency"": ""AED"", ""BooksList"": [
                { ""BookId"": ""B1"", ""Title"": ""Maths 5"", ""Quantity"": 1, ""Price"": 45, ""Amount"": 45 },
                { ""BookId"": ""B2"", ""Title"": ""English 5"", ""Quantity"": 1, ""Price"": 30, ""Amount"": 30 } ] } },
              { ""when"": { ""studentId"": ""102"" }, ""answer"": { ""StudentId"": ""102"", ""StudentName"": ""Omar Ahmed"", ""BooksList"": [
                { ""BookId"": ""B7"", ""Title"": ""Science 2"", ""Quantity"": 1, ""Price"": 28, ""Amount"": 28 } ] } } ]");
            Answer("api/BooksReservation/CollectionDates", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [ ""2027-01-10"", ""2027-01-17"" ] } ]");
            Answer("api/BooksReservation/SaveReservation", @"[ { ""answer"": { ""Success"": true, ""Message"": ""The books have been reserved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open BooksReservationForm");
            WaitFor<BooksReservationForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("English 5")), Phone.Screen);
        }

        [Fact]
        public void BooksLoadPerChildAndAChildCanBeSkipped()
        {
            Assert.Contains("- Maths 5 | checkbox: [ ]", Phone.Screen);
            // Moving on asks for the second child's books; the requests are expected in child
            // order.
            Do("tap Next Student");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Science 2")), Phone.Screen);
            Assert.DoesNotContain("Maths 5", Phone.Screen);
            Assert.Equal(new[] { "101", "102" }, Requests("api/BooksReservation/StudentBooks").Select(r => r.Query["studentId"]));

            // A skipped child is expected to lose the collection-date button.
            Do("tap Skip Student");
            Assert.Contains("Following student has been skipped by you!", Phone.Screen);
            Assert.DoesNotContain("Select Collection Date", Phone.Screen);
        }

        [Fact]
        public void AReservationIsPostedWithTheChosenBooksAndCollectionDate()
        {
            // The first checkbox is the first book, priced 45, and nothing else is checked, so the
            // total is 45 in the answer's currency.
            Do("tap checkbox");
            Assert.Contains("Total Amount : 45 AED", Phone.Screen);
            Do("tap Select Collection Date");
            WaitFor<CollectionDateSelectionForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- 2027-01-10")), Phone.Screen);
            Do("tap 2027-01-17");
            WaitFor<BooksReservationForm>();
            Do("tap Save & Confirm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The books have been reserved.")), Phone.Screen);
            Do("tap OK");
            Assert.Contains("2027-01-17", Phone.Screen);
            var query = Requests("api/BooksReservation/SaveReservation").Single().Query;
            // Only the checked book's id and the tapped date are sent, for the first child.
            Assert.Equal(("101", "B1", "2027-01-17"), (query["studentId"], query["bookIds"], query["collectionDate"]));
        }

        [Fact]
        public void NothingChosenIsRefusedWithNoRequest()
        {
            // With nothing checked, the date button shows a refusal and asks the portal for no
            // dates.
            Do("tap Select Collection Date");
            Assert.Contains("Please select at least one book.", Phone.Screen);
            Do("tap OK");
            Assert.Empty(Requests("api/BooksReservation/CollectionDates"));

            Do("tap checkbox");
            Do("tap Select Collection Date");
            WaitFor<CollectionDateSelectionForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- 2027-01-10")), Phone.Screen);
            Do("tap 2027-01-10");
            WaitFor<BooksReservationForm>();
            // Unchecking the only chosen book after a date is picked makes Save refuse too,
            // without a save request.
            Do("tap checkbox");
            Do("tap Save & Confirm");
            Assert.Contains("Please select at least one book.", Phone.Screen);
            Assert.Empty(Requests("api/BooksReservation/SaveReservation"));
        }
    }
}
