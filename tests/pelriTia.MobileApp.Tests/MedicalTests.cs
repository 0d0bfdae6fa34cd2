/*
 * Checks the medical screens: incidents and vaccinations for student 101 on two tabs, and a search
 * by incident type on both the medical form and the separate search form. The constructor
 * registers the incident, vaccination and type answers and logs in. The incident entry that also
 * names typeId 2 is listed ahead of the studentId-only entry, which a typed request would match as
 * well, so a search for Illness gets only the fever. Because the type list gives Illness the id 2,
 * choosing it by name must send typeId 2.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class MedicalTests : AppTest
    {
        /// <summary>
        /// Ankle has a comment and Fever has none, so the list shows both a real comment and the
        /// placeholder.
        /// </summary>
        const string Ankle = @"{ ""MedicalIncidentGroupName"": ""Sports injury"", ""MedicalIncidentTypeName"": ""Injury"", ""IncidentDate"": ""03 Dec 2026"", ""IncidentComments"": ""Sprained."" }";
        const string Fever = @"{ ""MedicalIncidentGroupName"": ""Fever"", ""MedicalIncidentTypeName"": ""Illness"", ""IncidentDate"": ""18 Nov 2026"" }";

        public MedicalTests()
        {
            Answer("api/Medical/Incidents", @"[ { ""when"": { ""studentId"": ""101"", ""typeId"": ""2"" }, ""answer"": [ " + Fever + @" ] },
              { ""when"": { ""studentId"": ""101"" }, ""answer"": [ " + Ankle + ", " + Fever + @" ] } ]");
            Answer("api/Medical/Vaccinations", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [ { ""VaccineName"": ""MMR"", ""Dosage"": ""Second dose"" } ] } ]");
            Answer("api/Medical/IncidentTypes", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Injury"" }, { ""ItemId"": ""2"", ""ItemName"": ""Illness"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        [Fact]
        public void BothTabsShowTheChildsRecordsAndTheFilterNeedsAType()
        {
            Do("open MedicalForm");
            WaitFor<MedicalForm>();
            // An incident line joins the group name, an empty treatment, the type and the date as
            // sent. The missing treatment leaves two spaces after its label.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Fever | Treatment :  | Type : Illness | Date : 18 Nov 2026")), Phone.Screen);
            Assert.Contains("Comment : Sprained.", Phone.Screen);
            // Fever's missing comment is drawn as this placeholder text.
            Assert.Contains("Comment : No comments available", Phone.Screen);
            Assert.DoesNotContain("MMR", Phone.Screen);
            var screen = Do("tap Vaccination Records");
            Assert.Contains("Vaccines : MMR | Dosage : Second dose", screen);
            Assert.DoesNotContain("Sports injury", screen);

            Do("tap Incidents & Ailments");
            // With no type chosen, Search warns instead of querying. After these taps, the request
            // made when the form opened is still the only incident request.
            Do("tap Search");
            Assert.Contains("Please select type", Do("tap Search"));
            Assert.Single(Requests("api/Medical/Incidents"));
            // The type list has to be filled before Illness can be picked from it by name.
            Assert.True(Phone.WaitUntil(() => ((MedicalForm)CurrentForm).MedicalIncidentsTypeList.Count == 2));
            Do("type \"Select Type\" Illness");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => !Phone.Screen.Contains("Sports injury")), Phone.Screen);
            Assert.Contains("- Fever", Phone.Screen);
        }

        [Fact]
        public void TheSearchFindsTheRecordsOfAType()
        {
            Do("open MedicalSearchForm");
            WaitFor<MedicalSearchForm>();
            Assert.True(Phone.WaitUntil(() => ((MedicalSearchForm)CurrentForm).MedicalIncidentsTypeList.Count == 2));
            Do("type \"Select Type\" Illness");
            Do("tap Search");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Fever | Treatment :  | Type : Illness")), Phone.Screen);
            Assert.DoesNotContain("Sports injury", Phone.Screen);
            // The name typed into the picker reaches the query as the type id.
            Assert.Equal("2", Requests("api/Medical/Incidents").Single().Query["typeId"]);
        }
    }
}
