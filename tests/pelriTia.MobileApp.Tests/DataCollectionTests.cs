using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class DataCollectionTests : AppTest
    {
        [Fact]
        public void AFormOpensFromTheMainPageAndItsValuesArePosted()
        {
            Answer("api/DataCollection/ParentForms", @"[ { ""answer"": [ { ""FormId"": 1, ""FormTitle"": ""Medical"", ""StudentId"": ""101"", ""StudentName"": ""Sara Ahmed"" },
              { ""FormId"": 2, ""FormTitle"": ""Contacts"", ""FillDataPerFamily"": true, ""IsSubmitted"": true } ] } ]");
            Answer("api/DataCollection/FormFields", @"[ { ""when"": { ""formId"": ""1"", ""studentId"": ""101"" }, ""answer"": [
              { ""FieldId"": 11, ""FieldTitle"": ""Allergies"", ""FieldTypeId"": 1, ""IsRequired"": true },
              { ""FieldId"": 12, ""FieldTitle"": ""Blood group"", ""FieldTypeId"": 3, ""SelectAnswerList"": [ ""A+"", ""B+"" ] } ] } ]");
            Answer("api/DataCollection/SaveForm", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Form saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open DataCollectionMainForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Form [ Medical ] | Sara Ahmed - 101 | Submit")), Phone.Screen);
            Assert.Contains("- Form [ Contacts ] | Edit", Phone.Screen);
            Do("tap Submit");
            WaitFor<DataCollectionForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Blood group")), Phone.Screen);

            Assert.Contains("Please fill in the fields marked *.", Do("tap Submit"));
            Assert.Empty(Requests("api/DataCollection/SaveForm"));

            Do("type \"Enter here\" Peanuts");
            Do("type Select B+");
            Do("tap Submit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Form saved.")), Phone.Screen);
            var request = Requests("api/DataCollection/SaveForm").Single();
            Assert.Equal(("1", "101"), ((string)request.Query["formId"], (string)request.Query["studentId"]));
            Assert.Contains(@"""FieldValue"":""Peanuts""", (string)request.Query["fields"]);
            Assert.Contains(@"""FieldValue"":""B+""", (string)request.Query["fields"]);
        }
    }
}
