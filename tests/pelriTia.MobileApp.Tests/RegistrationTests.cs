using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Registration;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class RegistrationTests : AppTest
    {
        public RegistrationTests()
        {
            Answer("api/Registration/Part", @"[
              { ""when"": { ""part"": ""Father"" }, ""answer"": [ { ""Name"": ""FirstName"", ""Caption"": ""First Name"", ""Value"": ""Ahmed"", ""IsRequired"": true },
                                                            { ""Name"": ""Occupation"", ""Caption"": ""Occupation"", ""Value"": """", ""IsRequired"": false } ] },
              { ""when"": { ""part"": ""ChildGeneral"" }, ""answer"": [ { ""Name"": ""FirstName"", ""Caption"": ""Child Name"", ""Value"": """", ""IsRequired"": true } ] },
              { ""answer"": [] } ]");
            Answer("api/Registration/SavePart", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        [Fact]
        public void AFamilyStepSavesWhatWasTypedAndRefusesAnEmptyRequiredField()
        {
            Do("open UpdateFamilyDetailsForm");
            Do("tap fatherButton");
            WaitFor<FatherDetailsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("First Name: Ahmed")), Phone.Screen);
            Do("type \"First Name\" ");
            Do("tap Save");
            Assert.Contains("Please enter First Name.", Phone.Screen);
            Assert.Empty(Requests("api/Registration/SavePart"));

            Do("tap OK");
            Do("type \"First Name\" Ahmad");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Saved.")), Phone.Screen);
            var request = Requests("api/Registration/SavePart").Single();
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
            Assert.Equal("Layla", Requests("api/Registration/SavePart").Single().Query["FirstName"]);
        }

        [Fact]
        public void KGInformationOpensItsThreeParts()
        {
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
