/*
 * Exercises the message screens against canned portal answers. The constructor registers inbox,
 * message-detail, recipient, file, reply and send answers, logs in, opens the inbox and waits
 * until its second message shows. AlertAfter runs a command, waits for a new alert, returns the
 * alert's text and dismisses it, so each validation or portal message can be compared as a plain
 * string. Downloaded builds the path under XDG_DATA_HOME where the app is expected to save a file,
 * and the preview and download checks compare against it. The tests cover the inbox rows, opening
 * a message with its attachment or replies, posting a reply and composing a new message.
 */
using System;
using System.IO;
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class CommunicationTests : AppTest
    {
        public CommunicationTests()
        {
            Answer("api/Communication/GetMessages", @"[ { ""when"": { ""userRefId"": ""501"", ""messageType"": ""inbox"" }, ""answer"": [
              { ""MessageId"": 1, ""SenderName"": ""Ms. Hassan"", ""MessageSubject"": ""Science fair"", ""MessageBrief"": ""The plan is attached."", ""AttachmentCount"": 1,
                ""Attachments"": [ { ""FileName"": ""plan.pdf"", ""FilePath"": ""files/plan.pdf"" } ] },
              { ""MessageId"": 2, ""SenderName"": ""Mr. Nasser"", ""MessageSubject"": ""Homework"", ""MessageBrief"": ""Omar's maths homework."", ""MessagesCount"": 1 } ] } ]");
            // The first entry answers only message 1; any other id falls through to the second
            // entry, which is how the Homework message, id 2, gets its reply.
            Answer("api/Communication/GetMessageDetails", @"[ { ""when"": { ""messageId"": ""1"" }, ""answer"": { ""MessageText"": ""<p>Please read the plan.</p>"",
              ""Attachments"": [ { ""FileName"": ""plan.pdf"", ""FilePath"": ""files/plan.pdf"" } ] } },
              { ""answer"": { ""MessageText"": ""Not handed in."", ""Replies"": [ { ""SenderName"": ""Mr. Nasser"", ""PostDescription"": ""Monday is fine."" } ] } } ]");
            Answer("api/Communication/GetRecipients", @"[ { ""answer"": [ { ""ItemId"": ""801"", ""ItemName"": ""Ms. Hassan"" }, { ""ItemId"": ""802"", ""ItemName"": ""Mr. Nasser"" } ] } ]");
            Answer("files/plan.pdf", @"[ { ""answer"": ""The plan."" } ]");
            Answer("api/Communication/ReplyMessage", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Your reply has been sent."" } } ]");
            // Only a subject of "Refused" gets a failed answer, which lets the last test show a
            // portal refusal; every other send succeeds.
            Answer("api/Communication/SendMessage", @"[ { ""when"": { ""subject"": ""Refused"" }, ""answer"": { ""Success"": false, ""Message"": ""Messages to this teacher are closed."" } },
              { ""answer"": { ""Success"": true, ""Message"": ""Your message has been sent."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Communication");
            WaitFor<CommunicationForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Homework")));
        }

        string AlertAfter(string command)
        {
            // Counting the alerts before the command makes the wait look for a new one, so an
            // alert left over from an earlier step is not mistaken for this command's alert.
            int before = Phone.Alerts.Count;
            Do(command);
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Count > before), Phone.Screen);
            string message = Phone.Alerts.Last().Message;
            // The alert is dismissed before returning, leaving the form ready for the next
            // command.
            Do("tap OK");
            return message;
        }

        static string Downloaded(string fileName) =>
            Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "pelriTia.MobileApp", "Downloads", fileName);

        [Fact]
        public void TheInboxListsThePortalsMessages()
        {
            Assert.Contains("- Ms. Hassan | (1) | Science fair | The plan is attached.", Phone.Screen);
            // This row has no AttachmentCount but a MessagesCount of 1, and its expected text has
            // a double space before "(1)", unlike the first row.
            Assert.Contains("- Mr. Nasser |  (1) | Homework | Omar's maths homework.", Phone.Screen);
            Assert.Equal("inbox", Requests("api/Communication/GetMessages").Single().Query["messageType"]);

            // The attachment icon lists the message's files; tapping a file name then raises a
            // preview alert that holds the download path.
            Do("tap attachment_icon1.png");
            Assert.Equal("preview: " + Downloaded("plan.pdf"), AlertAfter("tap plan.pdf"));
        }

        [Fact]
        public void AMessageOpensWithItsRepliesAndItsAttachment()
        {
            Do("tap Science fair");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- plan.pdf")), Phone.Screen);
            Assert.Contains("Please read the plan.", Phone.Screen);
            Do("tap download_icon.png");
            // The download icon writes the file into the downloads folder, so the wait polls the
            // file system rather than the screen.
            Assert.True(Phone.WaitUntil(() => File.Exists(Downloaded("plan.pdf"))));
            Assert.Equal("preview: " + Downloaded("plan.pdf"), AlertAfter("tap plan.pdf"));
            Do("back");
            Do("tap Homework");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Mr. Nasser: | Monday is fine.")), Phone.Screen);
        }

        [Fact]
        public void AReplyIsPostedWithWhatWasTypedAndAnEmptyOneIsRefused()
        {
            Do("tap Homework");
            WaitFor<CommunicationDetailsForm>();
            Do("tap replyAllButton");
            // An empty reply is refused with an alert before any request is made, as the empty
            // request log then confirms.
            Assert.Equal("Please enter the message.", AlertAfter("tap Save"));
            Assert.Empty(Requests("api/Communication/ReplyMessage"));

            Do("type Reply Thank you");
            Assert.Equal("Your reply has been sent.", AlertAfter("tap Save"));
            var reply = Requests("api/Communication/ReplyMessage").Single().Query;
            // messageId comes from the opened message, 2, and message comes from the typed text.
            Assert.Equal(("2", "Thank you"), (reply["messageId"], reply["message"]));
        }

        [Fact]
        public void ANewMessageIsPostedAndAppearsInTheList()
        {
            Do("tap button");
            WaitFor<SendMessageForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Mr. Nasser")));
            Do("tap Mr. Nasser");
            Do("type Subject Trip");
            Do("type Message Omar will come.");
            Assert.Equal("Your message has been sent.", AlertAfter("tap Send"));
            var sent = Requests("api/Communication/SendMessage").Single().Query;
            Assert.Equal(("802", "Trip", "Omar will come."), (sent["recipientIds"], sent["subject"], sent["message"]));
            WaitFor<CommunicationForm>();
            // After a successful send the app goes back to the inbox, which shows the new subject
            // and text even though the GetMessages answer does not contain them.
            Assert.Contains("Trip | Omar will come.", Phone.Screen);
        }

        [Fact]
        public void AnEmptyFieldIsRefusedWithNoRequestAndThePortalsRefusalShows()
        {
            Do("tap button");
            WaitFor<SendMessageForm>();
            // The fields are checked in the order recipient, subject, message; each alert names
            // the first field still missing, so each step fills one more.
            Assert.Equal("Please select at least one recipient.", AlertAfter("tap Send"));
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Mr. Nasser")));
            Do("tap Mr. Nasser");
            Assert.Equal("Please enter the subject.", AlertAfter("tap Send"));
            Do("type Subject Refused");
            Assert.Equal("Please enter the message.", AlertAfter("tap Send"));
            Assert.Empty(Requests("api/Communication/SendMessage"));

            Do("type Message Hello");
            // With every field filled the request goes out; the "Refused" subject picks the
            // failing answer, whose message is shown while the app stays on the compose form.
            Assert.Equal("Messages to this teacher are closed.", AlertAfter("tap Send"));
            WaitFor<SendMessageForm>();
        }
    }
}
