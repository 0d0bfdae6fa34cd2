/*
 * Drives the teacher and family appointment screens against canned portal answers. The constructor
 * registers the answers every test shares, logs in and waits for the home form. Each test then
 * taps and types through the phone, adds any answers it needs, and checks both the screen text and
 * the query values of the requests the app sent. The TeacherCurriculum and FamilyAppointments
 * answers only match requests for student 101 and user 501.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class AppointmentTests : AppTest
    {
        public AppointmentTests()
        {
            // Both teachers are listed for student 101, so row 1 is Ms. Layla Hassan with settings
            // 3 and row 2 is Mr. Karim Nasser with settings 4. The Request taps below depend on
            // this order.
            Answer("api/Appointment/TeacherCurriculum", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": [
                { ""TeacherId"": 11, ""TeacherName"": ""Ms. Layla Hassan"", ""StudentCourses"": ""Mathematics"", ""AppointmentSettingsId"": 3 },
                { ""TeacherId"": 12, ""TeacherName"": ""Mr. Karim Nasser"", ""StudentCourses"": ""Science"", ""AppointmentSettingsId"": 4 } ] } ]");
            // The single booking, 71, is the one the comment test posts against and the one the
            // list shows after going back from the slots.
            Answer("api/Appointment/StudentAppointments", @"[ { ""answer"": [ { ""AppointmentBookingId"": 71, ""TeacherId"": 12, ""TeacherName"": ""Mr. Karim Nasser"",
                ""StudentName"": ""Sara Ahmed"", ""StudentCourses"": ""Science"", ""BookingDateTimeFormatted"": ""18 Dec 2026 09:00 AM"", ""AppointmentStatus"": ""Approved"" } ] } ]");
            // Booking 81 sets no ActionButtonText, yet its row shows Approve, while booking 82
            // names Complete.
            Answer("api/Appointment/FamilyAppointments", @"[ { ""when"": { ""userRefId"": ""501"" }, ""answer"": [
                { ""AppointmentBookingId"": 81, ""TeacherName"": ""Ms. Layla Hassan"", ""StudentName"": ""Sara Ahmed"", ""StatusText"": ""Pending"", ""BookingDateTimeFormatted"": ""18 Dec 2026 09:00 AM"", ""IsActionButtonVisible"": true },
                { ""AppointmentBookingId"": 82, ""TeacherName"": ""Mr. Karim Nasser"", ""StudentName"": ""Omar Ahmed"", ""StatusText"": ""Approved"", ""IsApproved"": true,
                  ""IsActionButtonVisible"": true, ""ActionButtonText"": ""Complete"", ""ParentComments"": ""About the project."" } ] } ]");
            Answer("api/Appointment/SaveTeacherComments", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Your comment has been saved."" } } ]");
            Answer("api/Appointment/SaveParentComments", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Your comment has been saved."" } } ]");
            LogIn();
            WaitFor<HomeForm>();
        }

        /// <summary>
        /// Opens the teacher list from the side menu and waits until the second teacher's row has
        /// loaded, so that later taps find it.
        /// </summary>
        void OpenTeacherAppointment()
        {
            Do("tap Menu");
            Do("tap Teacher Appointment");
            WaitFor<TeacherAppointmentForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("# Mr. Karim Nasser | Science | [ Request ]")), Phone.Screen);
        }

        [Fact]
        public void ASlotIsBookedOnlyAfterTheConfirmationWithTheTeacherChildDateAndTime()
        {
            // Teacher 11 with settings 3 gets two slots on different days. Teacher 12 gets one on
            // 23 Dec, which only proves which row was tapped.
            Answer("api/Appointment/AvailableTimes", @"[ { ""when"": { ""teacherId"": ""11"", ""appointmentSettingsId"": ""3"" }, ""answer"": { ""appointmentAvailableTimesList"": [
                { ""BookingDate"": ""2026-12-21T00:00:00"", ""BookingDateFormatted"": ""21 Dec 2026"", ""TimeSlot"": ""09:00"" },
                { ""BookingDate"": ""2026-12-22T00:00:00"", ""BookingDateFormatted"": ""22 Dec 2026"", ""TimeSlot"": ""14:00"" } ] } },
              { ""when"": { ""teacherId"": ""12"" }, ""answer"": { ""appointmentAvailableTimesList"": [
                { ""BookingDate"": ""2026-12-23T00:00:00"", ""BookingDateFormatted"": ""23 Dec 2026"", ""TimeSlot"": ""10:00"" } ] } } ]");
            OpenTeacherAppointment();
            // The second Request belongs to Mr. Karim Nasser, so his single 23 Dec slot appears.
            Do("tap Request #2");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("23 Dec 2026")), Phone.Screen);
            Assert.Contains("Mr. Karim Nasser", Phone.Screen);
            Do("back");
            Assert.Contains("- Mr. Karim Nasser | Science | 18 Dec 2026 09:00 AM | Approved", Phone.Screen);
            // Without a number, the first Request is tapped, which is Ms. Layla Hassan's, and her
            // answer offers 21 and 22 Dec.
            Do("tap Request");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("22 Dec 2026")), Phone.Screen);
            Do("tap 22 Dec 2026");
            // 09:00 belongs to 21 Dec, so choosing 22 Dec hides it.
            Assert.DoesNotContain("09:00", Phone.Screen);
            Do("tap 14:00");
            // The slot's 14:00 is shown as 02:00 PM in the question.
            Assert.Contains("Book an appointment with Ms. Layla Hassan on 22 Dec 2026 at 02:00 PM?", Phone.Screen);
            Do("tap No");
            // Declining sends nothing to the portal.
            Assert.Empty(Requests("api/Appointment/BookAppointment"));

            // A booking that the portal refuses shows its error, and the slot can be booked again.
            Answer("api/Appointment/BookAppointment", @"[ { ""status"": 500 } ]");
            Do("tap 14:00");
            Do("tap Yes");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("500 Internal Server Error")), Phone.Screen);
            Do("tap OK");
            Answer("api/Appointment/BookAppointment", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Booked."" } } ]");
            Do("tap 14:00");
            Do("tap Yes");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your appointment has been booked.")), Phone.Screen);
            // Last is the successful second attempt. The studentId 101 is the one the curriculum
            // answer was matched on.
            var request = Requests("api/Appointment/BookAppointment").Last();
            Assert.Equal(new[] { "11", "101", "2026-12-22", "14:00" },
                new[] { "teacherId", "studentId", "bookingDate", "timeSlot" }.Select(k => request.Query[k]));
            Do("tap OK");
            // A second StudentAppointments request shows that the list is loaded again after the
            // booking is confirmed.
            Assert.True(Phone.WaitUntil(() => Requests("api/Appointment/StudentAppointments").Count == 2));
        }

        [Fact]
        public void ATeacherAppointmentNotificationOpensTheChildsTeachers()
        {
            // The notification is about UserRefId 101, and opening it lists that child's teachers
            // from the curriculum answer.
            Answer("api/PushNotification/UserPushNotifications", @"[ { ""answer"": [ { ""NotificationModuleName"": ""TeacherAppointment"", ""NotificationType"": ""T"",
                ""NotificationMessage"": ""Your appointment is approved"", ""UserRefId"": 101, ""NotificationCount"": 1 } ] } ]");
            Do("open PushNotificationListForm");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your appointment is approved")), Phone.Screen);
            Do("tap Your appointment is approved");
            WaitFor<TeacherAppointmentForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("# Ms. Layla Hassan | Mathematics | [ Request ]")), Phone.Screen);
        }

        [Fact]
        public void AnAppointmentsCommentIsRefusedEmptyAndPostedWhenWritten()
        {
            OpenTeacherAppointment();
            Do("tap comment_icon.png");
            WaitFor<AppointmentCommentForm>();
            // Do returns the screen text after the tap, so the empty comment's message is read
            // straight from it.
            Assert.Contains("Please enter comments", Do("tap Submit"));
            Assert.Empty(Requests("api/Appointment/SaveParentComments"));

            Do("type \"Write the message here\" See you then");
            Do("tap Submit");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your comment has been saved.")), Phone.Screen);
            // 71 is the only booking in the StudentAppointments answer, and Single shows that
            // exactly one save was sent.
            Assert.Equal(new[] { "71", "See you then" },
                new[] { "appointmentBookingId", "comments" }.Select(k => Requests("api/Appointment/SaveParentComments").Single().Query[k]));
            Do("tap OK");
            WaitFor<TeacherAppointmentForm>();
        }

        [Fact]
        public void TheFamilyListOpensAnAppointmentWhoseCommentIsSaved()
        {
            Do("tap Menu");
            Do("tap Family Appointment");
            WaitFor<FamilyAppointmentForm>();
            // Rows show only some fields: Omar's row has no date because booking 82 sends none.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Omar Ahmed | Approved | Complete")), Phone.Screen);
            Assert.Contains("- Sara Ahmed | 18 Dec 2026 09:00 AM | Pending | Approve", Phone.Screen);
            Do("tap Omar Ahmed");
            WaitFor<FamilyAppointmentDetailForm>();
            Assert.Contains("Teacher Name\nMr. Karim Nasser", Phone.Screen);
            Assert.Contains("Parent Comments\nAbout the project.", Phone.Screen);
            Do("type \"Write the message here\" Bring the notes.");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Your comment has been saved.")), Phone.Screen);
            // The teacher comment is posted for booking 82, the row that was tapped.
            Assert.Equal(new[] { "82", "Bring the notes." },
                new[] { "appointmentBookingId", "comments" }.Select(k => Requests("api/Appointment/SaveTeacherComments").Single().Query[k]));
        }
    }
}
