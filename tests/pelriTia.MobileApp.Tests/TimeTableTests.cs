/*
 * Drives the time table screen against canned API answers. The constructor, which xUnit runs
 * before each test, answers the time table request per student id, logs in and opens the time
 * table from the menu, so each test starts with the grade 5 file listed.
 */
using System;
using System.IO;
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class TimeTableTests : AppTest
    {
        /// <summary>
        /// The two parts are joined with no separator, so the variable's value must end in a slash
        /// for the path to form.
        /// </summary>
        static readonly string FileUrl = Environment.GetEnvironmentVariable(AppSettings.ApiUrlVariable) + "files/grade-5.pdf";

        public TimeTableTests()
        {
            // Student 102 gets a null answer, which the child-switch test expects to show as "No
            // Data Found".
            Answer("api/Student/TimeTable", @"[
              { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""TimeTableFileName"": ""Grade 5 week.pdf"", ""TimeTableFilePath"": """ + FileUrl + @""" } },
              { ""when"": { ""studentId"": ""102"" }, ""answer"": null } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Time Table");
            WaitFor<TimeTableForm>();
            // If the wait fails, the screen text is reported as the message.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Grade 5 week.pdf")), Phone.Screen);
        }

        [Fact]
        public void TheTimeTableFollowsTheChosenChild()
        {
            Assert.Equal("101", Requests("api/Student/TimeTable").Single().Query["studentId"]);
            Do("tap Menu");
            Do("tap Omar Ahmed");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No Data Found")), Phone.Screen);
            Assert.DoesNotContain("Grade 5 week.pdf", Phone.Screen);
            Assert.Equal("102", Requests("api/Student/TimeTable").Last().Query["studentId"]);
        }

        [Fact]
        public void TheFileOpensAsALinkAndItsIconDownloadsIt()
        {
            // The answer is written as JSON, so the downloaded file holds the quoted text
            // "periods" checked below.
            Answer("files/grade-5.pdf", "[ { \"answer\": \"periods\" } ]");
            Do("tap download_icon.png");
            Assert.True(Phone.WaitUntil(() => ((TimeTableForm)CurrentForm).SelectedAttachment.FileStatus == FileStatus.Downloaded));
            Assert.Equal("\"periods\"", File.ReadAllText(Downloader.CaiCache.GetDownloadPath(new Uri(FileUrl))));

            Do("tap Grade 5 week.pdf");
            WaitFor<WebViewForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("web: " + FileUrl)), Phone.Screen);
        }

        [Fact]
        public void AFailedDownloadIsShownAndCanBeTriedAgain()
        {
            // No answer is registered for the file in this test, and the test expects a 404 error
            // to appear.
            Do("tap download_icon.png");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("404")), Phone.Screen);
            Do("tap OK");
            Assert.Equal(FileStatus.Downloadable, Phone.Run(() => ((TimeTableForm)CurrentForm).SelectedAttachment.FileStatus));
        }
    }
}
