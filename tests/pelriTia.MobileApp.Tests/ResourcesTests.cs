/*
 * Tests the teacher and parent resource screens against one shared list of three resources: two
 * published in one course and a draft. Teachers log in with a separate account whose login answer
 * gives user ref id 701 and no parent flag. On the teacher screen, resources are listed, searched,
 * added, edited and deleted, and each save or delete reloads the list after OK. The parent screen,
 * opened for child 101, expands a resource on tap, opens attachments in a web view, and filters by
 * course and date range.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class ResourcesTests : AppTest
    {
        /// <summary>
        /// The rows have no enclosing brackets, so each answer wraps them and can append more. Only
        /// the first row has body text and an attachment, and the third is a draft.
        /// </summary>
        const string Resources = @"
            { ""ResourceId"": 1, ""Title"": ""Fractions worksheet"", ""Data"": ""<p>Adding fractions.</p>"", ""ResourceDate"": ""2026-12-03T00:00:00"", ""UserName"": ""Ms. Layla Hassan"",
              ""CurriculumId"": ""M5"", ""CurriculumName"": ""Mathematics"", ""TermId"": ""1"", ""Status"": ""Published"",
              ""AttachmentFileList"": [ { ""FileName"": ""fractions.pdf"", ""FilePath"": ""https://school.test/fractions.pdf"" } ] },
            { ""ResourceId"": 2, ""Title"": ""Plant cells video"", ""ResourceDate"": ""2026-12-08T00:00:00"", ""UserName"": ""Ms. Layla Hassan"",
              ""CurriculumId"": ""S5"", ""CurriculumName"": ""Science"", ""TermId"": ""1"", ""Status"": ""Published"" },
            { ""ResourceId"": 3, ""Title"": ""Times tables chart"", ""ResourceDate"": ""2026-11-20T00:00:00"", ""UserName"": ""Ms. Layla Hassan"",
              ""CurriculumId"": ""M5"", ""CurriculumName"": ""Mathematics"", ""TermId"": ""1"", ""Status"": ""Draft"" }";

        void OpenTeacherResources()
        {
            // This login answer makes the user a non-parent with id 701, and the teacher resources
            // below are answered only for that id.
            Answer("api/Account/Login", @"[ { ""answer"": { ""Success"": true, ""Token"": ""tok-2"", ""UserRefId"": 701, ""IsParent"": false, ""MenuStructureList"": [] } } ]");
            Answer("api/Resources/TeacherResources", @"[ { ""when"": { ""userRefId"": ""701"" }, ""answer"": [ " + Resources + " ] } ]");
            Answer("api/Resources/Classes", @"[ { ""answer"": [ { ""CurriculumId"": ""M5"", ""CurriculumName"": ""Mathematics"" }, { ""CurriculumId"": ""S5"", ""CurriculumName"": ""Science"" } ] } ]");
            LogIn("teacher@school.test", "Teacher#123");
            WaitFor<HomeForm>();
            Do("open TeacherResourcesForm");
            WaitFor<TeacherResourcesForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Times tables chart")), Phone.Screen);
        }

        void OpenParentResources()
        {
            // Parent resources are answered only for child 101; any other child gets an empty
            // list.
            Answer("api/Resources/StudentResources", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [ " + Resources + @" ] }, { ""answer"": [] } ]");
            Answer("api/Resources/Terms", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Term 1"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("open ParentStudentResourcesForm");
            WaitFor<ParentStudentResourcesForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Times tables chart | Ms. Layla Hassan")), Phone.Screen);
        }

        [Fact]
        public void TheTeachersResourcesAreListedAndTheSearchNarrowsThem()
        {
            OpenTeacherResources();
            // Each teacher row lists the creator, status, date as day, short month and year,
            // course, and attachment count.
            Assert.Contains("- Fractions worksheet | Created by : | Ms. Layla Hassan | Published | Date : | 03 Dec 2026 | Course : | Mathematics | Attachments (1)", Phone.Screen);
            // Search matches the course name regardless of case, since SCIENCE finds the science
            // video. A term matching nothing shows the empty message.
            var screen = Do("type Resources SCIENCE");
            Assert.Contains("- Plant cells video", screen);
            Assert.DoesNotContain("Fractions worksheet", screen);
            Assert.Contains("No resources found.", Do("type Resources history"));
        }

        [Fact]
        public void ANewResourceIsPostedWithItsAttachmentAndTheListReloadsWithIt()
        {
            OpenTeacherResources();
            Answer("api/Resources/SaveResource", @"[ { ""answer"": { ""Success"": true, ""Message"": ""The resource has been saved."" } } ]");
            Do("tap button");
            WaitFor<AddNewResourcesForm>();
            // Waiting for both courses from the classes route keeps the course pick below from
            // racing the load.
            Assert.True(Phone.WaitUntil(() => ((AddNewResourcesForm)CurrentForm).CourseList.Count == 2));
            Do("type Title Decimals quiz");
            Do("type Description Ten questions & answers.");
            Do("type \"Select Course\" Science");
            // A real file is written under a per-process temp folder. Its path is put in the
            // variable the media picker reads, then cleared so later picks are unaffected.
            var photo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "quiz.jpg");
            System.IO.File.WriteAllText(photo, "jpg");
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, photo);
            Assert.Contains("- quiz.jpg", Do("tap Select File"));
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, null);
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The resource has been saved.")), Phone.Screen);
            // The list answer is replaced before OK, because OK returns to the teacher list, which
            // reloads with the new row.
            Answer("api/Resources/TeacherResources", @"[ { ""answer"": [ " + Resources + @", { ""ResourceId"": 4, ""Title"": ""Decimals quiz"", ""ResourceDate"": ""2026-12-14T00:00:00"", ""CurriculumName"": ""Science"" } ] } ]");
            Do("tap OK");
            WaitFor<TeacherResourcesForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Decimals quiz")), Phone.Screen);

            var request = Requests("api/Resources/SaveResource").Single();
            // A new resource is posted with id 0, the teacher's id, the typed text unchanged, the
            // chosen course's id S5 and the picked file name.
            Assert.Equal(new[] { "0", "701", "Decimals quiz", "Ten questions & answers.", "S5", "quiz.jpg" },
                new[] { "resourceId", "userRefId", "title", "description", "curriculumId", "attachments" }.Select(k => request.Query[k]));
        }

        [Fact]
        public void AnEmptyTitleIsRefusedWithoutARequest()
        {
            OpenTeacherResources();
            Do("tap button");
            WaitFor<AddNewResourcesForm>();
            Assert.Contains("Please enter the title", Do("tap Save"));
            Assert.Empty(Requests("api/Resources/SaveResource"));
        }

        [Fact]
        public void AResourceOpensForChangeWithItsIdAndADeletionShowsThePortalsMessageAndReloads()
        {
            OpenTeacherResources();
            // Saving is made to fail so that the edit form stays open after OK.
            Answer("api/Resources/SaveResource", @"[ { ""answer"": { ""Success"": false, ""Message"": ""The title is already used."" } } ]");
            Answer("api/Resources/DeleteResource", @"[ { ""when"": { ""resourceId"": ""1"" }, ""answer"": { ""Success"": true, ""Message"": ""The resource has been deleted."" } } ]");
            // The first edit icon opens resource 1 with its course and title filled in.
            Do("tap edit.png");
            WaitFor<AddNewResourcesForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Select Course: Mathematics")), Phone.Screen);
            Assert.Contains("Title: Fractions worksheet", Phone.Screen);
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The title is already used.")), Phone.Screen);
            Do("tap OK");
            WaitFor<AddNewResourcesForm>();
            // An edit posts the existing resource id, 1, rather than 0.
            Assert.Equal("1", Requests("api/Resources/SaveResource").Single().Query["resourceId"]);

            Do("back");
            WaitFor<TeacherResourcesForm>();
            // The first bin deletes resource 1, and OK after the message reloads the list, which
            // makes a second list request.
            Do("tap delete_bin_icon.png");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The resource has been deleted.")), Phone.Screen);
            Do("tap OK");
            Assert.True(Phone.WaitUntil(() => Requests("api/Resources/TeacherResources").Count == 2));
        }

        [Fact]
        public void TheChildsResourcesShowTheirDetailsOnATapAndTheAttachmentOpens()
        {
            OpenParentResources();
            // Body text stays hidden until its row is tapped.
            Assert.DoesNotContain("Adding fractions.", Phone.Screen);
            Assert.Contains("- Fractions worksheet | Ms. Layla Hassan | Adding fractions. | Date : | 03 Dec 2026 | Course : | Mathematics | Attachments (1)", Do("tap Fractions worksheet"));
            Do("tap Attachments (1)");
            WaitFor<WebViewForm>();
            Assert.Contains("web: https://school.test/fractions.pdf", Phone.Screen);
        }

        [Fact]
        public void TheFilterNarrowsByCourseAndDateAndRefusesAFromDateAfterTheToDate()
        {
            OpenParentResources();
            Do("tap Search");
            WaitFor<ResourcesFilterForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Times tables chart")), Phone.Screen);

            // A from date after the to date is refused, and the list is left unfiltered.
            Do("type date 2099-01-01");
            var screen = Do("tap Search");
            Assert.Contains("From Date should be less than To Date", screen);
            Assert.Contains("- Times tables chart", screen);

            // With this from date and the mathematics course, only the worksheet remains: the
            // draft is dated before the from date, and the video belongs to another course.
            Do("type date 2026-12-01");
            Do("type \"All Courses\" Mathematics");
            screen = Do("tap Search");
            Assert.Contains("- Fractions worksheet", screen);
            Assert.DoesNotContain("Times tables chart", screen);
            Assert.DoesNotContain("Plant cells video", screen);
        }
    }
}
