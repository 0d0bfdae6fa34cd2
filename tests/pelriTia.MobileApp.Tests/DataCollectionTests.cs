/*
 * Tests the data collection forms. The constructor registers a parent's two forms, the Medical
 * form's three fields and a save answer, then opens the main list and taps Submit on Medical, so
 * every test starts on that form. Tests fill the fields, pick a file through PickCard and check
 * the saved values posted in the request.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class DataCollectionTests : AppTest
    {
        public DataCollectionTests()
        {
            // Contacts is already submitted and filled per family, so its row shows Edit and no
            // child. That leaves Medical's Submit as the only one.
            Answer("api/DataCollection/ParentForms", @"[ { ""answer"": [ { ""FormId"": 1, ""FormTitle"": ""Medical"", ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed"" },
              { ""FormId"": 2, ""FormTitle"": ""Contacts"", ""FillDataPerFamily"": true, ""IsSubmitted"": true } ] } ]");
            // Allergies and Blood group are required, and Vaccination card is the field that
            // PickCard fills with a file.
            Answer("api/DataCollection/FormFields", @"[ { ""when"": { ""formId"": ""1"", ""studentId"": ""101"" }, ""answer"": [
              { ""FieldId"": 11, ""FieldTitle"": ""Allergies"", ""FieldTypeId"": 1, ""IsRequired"": true },
              { ""FieldId"": 12, ""FieldTitle"": ""Blood group"", ""FieldTypeId"": 3, ""IsRequired"": true, ""SelectAnswerList"": [ ""A+"", ""B+"" ] },
              { ""FieldId"": 13, ""FieldTitle"": ""Vaccination card"", ""FieldTypeId"": 6 } ] } ]");
            Answer("api/DataCollection/SaveForm", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Form saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open DataCollectionMainForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Form [ Medical ] | Sara Ahmed - 101 | Submit")), Phone.Screen);
            Assert.Contains("- Form [ Contacts ] | Edit", Phone.Screen);
            Do("tap Submit");
            WaitFor<DataCollectionForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Vaccination card")), Phone.Screen);
        }

        /// <summary>Taps "Select File" with the phone's picker giving card.pdf.</summary>
        string PickCard()
        {
            // The file sits in this run's temporary directory, keyed by process id, which is the
            // same path the preview assertion rebuilds.
            var card = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "card.pdf");
            System.IO.File.WriteAllText(card, "pdf");
            // The picker is given this file through the variable. The finally block clears it, so
            // later taps of Select File pick nothing.
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, card);
            try { return Do("tap Select File"); }
            finally { System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, null); }
        }

        [Fact]
        public void AFormOpensFromTheMainPageAndItsValuesArePosted()
        {
            // Both required fields are still empty, so Submit refuses and no save is sent.
            Assert.Contains("Please fill in the fields marked *.", Do("tap Submit"));
            Assert.Empty(Requests("api/DataCollection/SaveForm"));

            Do("type \"Enter here\" Peanuts");
            Do("type Select B+");
            // A chosen answer clears the list field's mark; the text field keeps its mark until Submit.
            Assert.Equal(new[] { Color.MistyRose, Color.White }, Phone.Run(() => ((DataCollectionForm)CurrentForm).DataCollectionFieldList.Take(2).Select(f => f.MessageBackgroundColor).ToArray()));
            PickCard();
            Do("tap Submit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Form saved.")), Phone.Screen);
            var request = Requests("api/DataCollection/SaveForm").Single();
            // formId and studentId come from the Medical row in the list.
            Assert.Equal(("1", "101"), ((string)request.Query["formId"], (string)request.Query["studentId"]));
            // The fields go as one JSON string holding each FieldValue: the typed text, the chosen
            // answer and the picked file's name.
            Assert.Contains(@"""FieldValue"":""Peanuts""", (string)request.Query["fields"]);
            Assert.Contains(@"""FieldValue"":""B+""", (string)request.Query["fields"]);
            Assert.Contains(@"""FieldValue"":""card.pdf""", (string)request.Query["fields"]);
        }

        [Fact]
        public void APickedFileOpensAndItsBinRemovesIt()
        {
            Assert.Contains("- card.pdf", PickCard());
            Do("tap card.pdf");
            // Tapping the name previews the file at its full path.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("preview: " + System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "card.pdf"))), Phone.Screen);
            Do("tap OK");
            Assert.DoesNotContain("card.pdf", Do("tap delete_bin_icon"));
            // Back leaves the form for the list of forms.
            Do("back");
            WaitFor<DataCollectionMainForm>();
        }
    }
}
