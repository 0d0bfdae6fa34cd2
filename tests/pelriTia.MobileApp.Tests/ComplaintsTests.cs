/*
 * Covers the complaint list, its detail page, the raise and edit form, and deletion. The
 * Complaints constant holds the start of the list answer for user 501 without its closing
 * brackets, so the constructor can close it and a test can append a third complaint before closing
 * it. The constructor also registers three categories, logs in, opens the list and waits until the
 * first complaint is drawn. RaiseComplaint fills the new-complaint form, skipping any field passed
 * as null, and submits, so one helper drives both the accepted and the refused cases. Picked files
 * come from a file whose path the tests put in an environment variable and clear again after the
 * pick.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class ComplaintsTests : AppTest
    {
        /// <summary>
        /// The text ends inside the answer array, so callers append any further complaint objects
        /// and then " ] } ]" to make it valid JSON.
        /// </summary>
        const string Complaints = @"[ { ""when"": { ""userRefId"": ""501"" }, ""answer"": [
            { ""ComplaintId"": 1, ""CategoryId"": ""2"", ""CategoryName"": ""Transport"", ""StudentId"": ""101"", ""StatusName"": ""Open"",
              ""ComplaintBrief"": ""The bus was late."", ""DescriptionMessage"": ""<p>The bus was late.</p>"", ""CreatedDate"": ""2026-12-07T08:15:00"" },
            { ""ComplaintId"": 2, ""CategoryId"": ""1"", ""CategoryName"": ""Facilities"", ""StudentId"": ""102"", ""StatusName"": ""Resolved"",
              ""ComplaintBrief"": ""The fountain is broken."", ""DescriptionMessage"": ""<p>The fountain is broken.</p><p>Reply: repaired today.</p>"",
              ""CreatedDate"": ""2026-12-01T10:30:00"", ""Attachments"": [ { ""DisplayName"": ""fountain.jpg"", ""FileName"": ""fountain.jpg"", ""FilePath"": ""files/fountain.jpg"" } ] }";

        public ComplaintsTests()
        {
            Answer("api/Complaint/GetComplaints", Complaints + " ] } ]");
            Answer("api/Complaint/GetCategories", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Facilities"" }, { ""ItemId"": ""2"", ""ItemName"": ""Transport"" }, { ""ItemId"": ""3"", ""ItemName"": ""Teaching"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Complaints");
            WaitFor<ComplaintsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Transport")), Phone.Screen);
        }

        [Fact]
        public void TheListShowsThePortalsComplaintsWithTheirState()
        {
            Assert.Contains("- OPEN | Transport | The bus was late. | 07 Dec 2026", Phone.Screen);
            // Only the second complaint has attachments, so only its row ends with their count;
            // status names are shown in upper case.
            Assert.Contains("- RESOLVED | Facilities | The fountain is broken. | 01 Dec 2026 | Attachments (1)", Phone.Screen);
        }

        [Fact]
        public void TheAttachmentsOpenTheComplaintsDetailWithItsReply()
        {
            Do("tap Attachments (1)");
            WaitFor<ComplaintsDetailForm>();
            // The detail shows DescriptionMessage as HTML, and its two paragraphs appear joined by
            // one space in the screen text.
            Assert.Contains("web: html: The fountain is broken. Reply: repaired today.", Phone.Screen);
            // The download icon saves the file and stays on the page; the name opens the web page.
            ServeFile("files/fountain.jpg", "A photo.");
            Do("tap download_icon.png");
            // The saved file is looked for in the app's Downloads folder under XDG_DATA_HOME.
            Assert.True(Phone.WaitUntil(() => System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "pelriTia.MobileApp", "Downloads", "fountain.jpg"))));
            WaitFor<ComplaintsDetailForm>();
            Do("tap fountain.jpg");
            WaitFor<WebViewForm>();
            Assert.Contains("web: files/fountain.jpg", Phone.Screen);
        }

        void RaiseComplaint(string category, string message, bool attach = false)
        {
            Do("tap button");
            WaitFor<RaiseComplaintsForm>();
            // Waiting for all three categories to load means the category choice below is made
            // against the full list rather than an empty one.
            Assert.True(Phone.WaitUntil(() => ((RaiseComplaintsForm)CurrentForm).CategoryList.Count == 3));
            if (category != null)
                Do("type \"Select Category\" " + category);
            if (message != null)
                Do("type \"Write the message here\" " + message);
            // The second child is chosen every time, which is why the save request carries student
            // id 102.
            Do("type \"Select Student\" Omar Ahmed");
            if (attach)
                Assert.Contains("- marks.jpg", Do("tap Select File"));
            Do("tap Submit");
        }

        [Fact]
        public void ANewComplaintIsPostedWithWhatWasEnteredAndTheListReloadsWithIt()
        {
            Answer("api/Complaint/SaveComplaint", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Your complaint has been saved."" } } ]");
            // The path includes the process id, which keeps runs in separate processes apart.
            var photo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "marks.jpg");
            System.IO.File.WriteAllText(photo, "jpg");
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, photo);
            RaiseComplaint("Teaching", "No homework feedback & marks.", attach: true);
            // The variable is cleared right after the pick so that later picks do not reuse this
            // file.
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, null);
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your complaint has been saved.")), Phone.Screen);
            // The list answer is replaced before the confirmation is dismissed, so the reload that
            // follows OK returns the third complaint.
            Answer("api/Complaint/GetComplaints", Complaints + @", { ""ComplaintId"": 3, ""CategoryName"": ""Teaching"", ""StatusName"": ""Open"", ""ComplaintBrief"": ""No homework feedback."" } ] } ]");
            Do("tap OK");
            WaitFor<ComplaintsForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- OPEN | Teaching | No homework feedback.")), Phone.Screen);

            var request = Requests("api/Complaint/SaveComplaint").Single();
            // complaintId 0 marks a new complaint, Teaching maps to category id 3 and the child to
            // 102; the description keeps its ampersand and attachments carries only the file name.
            Assert.Equal(new[] { "0", "3", "102", "No homework feedback & marks.", "marks.jpg" },
                new[] { "complaintId", "categoryId", "studentId", "description", "attachments" }.Select(k => request.Query[k]));
        }

        [Fact]
        public void APickedFileIsRemovedByItsBin()
        {
            Do("tap button");
            WaitFor<RaiseComplaintsForm>();
            var photo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelritia-tests-" + System.Environment.ProcessId, "marks.jpg");
            System.IO.File.WriteAllText(photo, "jpg");
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, photo);
            Do("tap Select File");
            // Picking twice lists the file twice; splitting the screen on the row text gives one
            // piece more than the number of rows, so 3 pieces minus 1 means 2 rows.
            Assert.Equal(2, Do("tap Select File").Split("- marks.jpg").Length - 1);
            System.Environment.SetEnvironmentVariable(Plugin.Media.CrossMedia.PickedFileVariable, null);
            // Each bin tap removes one row: from 2 rows down to 1, then to none.
            Assert.Equal(1, Do("tap delete.png").Split("- marks.jpg").Length - 1);
            Assert.DoesNotContain("marks.jpg", Do("tap delete.png"));
        }

        [Fact]
        public void AMissingCategoryOrMessageIsRefusedWithoutARequest()
        {
            RaiseComplaint(null, "The canteen was closed.");
            // Only the missing category is reported, since the message was given.
            Assert.Contains("Please select category", Phone.Screen);
            Assert.DoesNotContain("Please enter message", Phone.Screen);

            Do("type \"Select Category\" Facilities");
            // Typing an empty value clears the message field.
            Do("type \"Write the message here\" ");
            var screen = Do("tap Submit");
            Assert.DoesNotContain("Please select category", screen);
            Assert.Contains("Please enter message", screen);
            Assert.Empty(Requests("api/Complaint/SaveComplaint"));
        }

        [Fact]
        public void AComplaintOpensForChangeAndThePortalsRefusalIsShown()
        {
            Answer("api/Complaint/SaveComplaint", @"[ { ""answer"": { ""Success"": false, ""Message"": ""This complaint can no longer be changed."" } } ]");
            Do("tap Facilities");
            WaitFor<RaiseComplaintsForm>();
            // Tapping a complaint's category opens it in the raise form, filled in from the list
            // answer.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Select Category: Facilities")), Phone.Screen);
            // The created date is shown in its long form on the line above the upper-case status.
            Assert.Contains("December 01, 2026\nRESOLVED", Phone.Screen);
            Assert.Contains("Select Student: Omar Ahmed", Phone.Screen);
            Assert.Contains("- fountain.jpg", Phone.Screen);

            // The edit icon is tapped before the message is typed again.
            Do("tap edit.png");
            Do("type \"Write the message here\" The fountain is broken again.");
            Do("tap Submit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("This complaint can no longer be changed.")), Phone.Screen);
            Do("tap OK");
            WaitFor<RaiseComplaintsForm>();
            // The edited complaint keeps its id 2, and the refusal causes no reload, so the list
            // has still been fetched only once.
            Assert.Equal("2", Requests("api/Complaint/SaveComplaint").Single().Query["complaintId"]);
            Assert.Single(Requests("api/Complaint/GetComplaints"));
        }

        [Fact]
        public void DeletingAComplaintShowsThePortalsMessageAndReloadsTheList()
        {
            Answer("api/Complaint/DeleteComplaint", @"[ { ""when"": { ""complaintId"": ""1"" }, ""answer"": { ""Success"": true, ""Message"": ""The complaint has been deleted."" } } ]");
            Do("tap Transport");
            WaitFor<RaiseComplaintsForm>();
            Do("tap Delete");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The complaint has been deleted.")), Phone.Screen);
            Do("tap OK");
            WaitFor<ComplaintsForm>();
            // After the deletion is confirmed and dismissed, the list is fetched a second time.
            Assert.True(Phone.WaitUntil(() => Requests("api/Complaint/GetComplaints").Count == 2));
        }
    }
}
