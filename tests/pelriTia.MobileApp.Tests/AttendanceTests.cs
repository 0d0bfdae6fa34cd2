/*
 * Tests the two attendance flows: a teacher marking a class period and a parent viewing a child's
 * record. The constructor writes answers for every attendance route before any test logs in.
 * OpenMarkingList then swaps in a teacher login and walks the filter form, waiting for each
 * picker's request before choosing from it, because each list is loaded only after the choice
 * above it.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class AttendanceTests : AppTest
    {
        public AttendanceTests()
        {
            Answer("api/Attendance/GetAttendanceTypes", @"[ { ""answer"": [ { ""ItemId"": ""P"", ""ItemName"": ""Present"" },
                { ""ItemId"": ""A"", ""ItemName"": ""Absent"" }, { ""ItemId"": ""L"", ""ItemName"": ""Late"" } ] } ]");
            Answer("api/Attendance/GetTerms", @"[ { ""answer"": [ { ""ItemId"": ""T1"", ""ItemName"": ""Term 1"" } ] } ]");
            // The case with both dates set answers the range search in the parent test with 20 of
            // 20 days and no entries; any other range gets 18 of 20 days with one excused absence
            // and one late entry.
            Answer("api/Attendance/GetStudentAttendance", @"[ { ""when"": { ""fromDate"": ""2026-11-01"", ""toDate"": ""2026-11-30"" }, ""answer"": {
                    ""AttendanceData"": { ""TotalWorkingDaysCurrentDate"": 20, ""PresentDaysCount"": 20 }, ""AttendanceDetails"": [] } },
                { ""answer"": { ""AttendanceData"": { ""TotalWorkingDaysCurrentDate"": 20, ""PresentDaysCount"": 18 }, ""AttendanceDetails"": [
                    { ""AttendanceTypeId"": ""A"", ""AttendanceType"": ""Absent"", ""AttendanceDate"": ""2026-12-02T00:00:00"", ""IsExcused"": true, ""Comments"": ""Sick"" },
                    { ""AttendanceTypeId"": ""L"", ""AttendanceType"": ""Late"", ""AttendanceDate"": ""2026-12-07T00:00:00"" } ] } } ]");
            Answer("api/Attendance/IsHoliday", @"[ { ""answer"": false } ]");
            Answer("api/Attendance/GetGrades", @"[ { ""answer"": [ { ""ItemId"": ""5"", ""ItemName"": ""Grade 5"" }, { ""ItemId"": ""6"", ""ItemName"": ""Grade 6"" } ] } ]");
            Answer("api/Attendance/GetClasses", @"[ { ""answer"": [ { ""ItemId"": ""5A"", ""ItemName"": ""5A"" } ] } ]");
            Answer("api/Attendance/GetPeriods", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Period 1"" } ] } ]");
            Answer("api/Attendance/GetComments", @"[ { ""answer"": [ { ""ItemId"": ""1"", ""ItemName"": ""Sick"" }, { ""ItemId"": ""0"", ""ItemName"": ""Other"" } ] } ]");
            Answer("api/Attendance/GetAttendanceEntries", @"[ { ""answer"": [ { ""StudentId"": ""301"", ""StudentShortName"": ""Ali Hassan"", ""AttendanceTypeId"": ""P"" },
                { ""StudentId"": ""302"", ""StudentShortName"": ""Mona Saleh"", ""AttendanceTypeId"": ""P"" },
                { ""StudentId"": ""303"", ""StudentShortName"": ""Youssef Karim"", ""AttendanceTypeId"": ""P"" } ] } ]");
            Answer("api/Attendance/SaveAttendance", @"[ { ""answer"": { ""Success"": true, ""Message"": ""Attendance saved."" } } ]");
        }

        void OpenMarkingList()
        {
            // This single case has no condition, so the teacher credentials typed below are
            // accepted; the login is not a parent's and its menu holds only the attendance module.
            Answer("api/Account/Login", @"[ { ""answer"": { ""Success"": true, ""Token"": ""tok-2"", ""UserRefId"": 701, ""IsParent"": false,
                ""MenuStructureList"": [ { ""ModuleCode"": ""studentattendance"", ""ModuleName"": ""Attendance"" } ] } } ]");
            LogIn("teacher@school.test", "Teacher#123");
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Attendance");
            WaitFor<StudentAttendanceFilterForm>();
            // Each wait ensures the picker has its items before a value is typed into it.
            Assert.True(Phone.WaitUntil(() => Requests("api/Attendance/GetGrades").Count == 1));
            Do("type \"Select Grade\" Grade 5");
            Assert.True(Phone.WaitUntil(() => Requests("api/Attendance/GetClasses").Count == 1));
            Do("type \"Select Class\" 5A");
            Assert.True(Phone.WaitUntil(() => Requests("api/Attendance/GetPeriods").Count == 1));
            Do("type \"Select Period\" Period 1");
            Do("tap Search");
            WaitFor<StudentAttendanceForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Youssef Karim | [ P ]")), Phone.Screen);
        }

        [Fact]
        public void TheTeacherMarksTwoStudentsAndEachMarkIsSaved()
        {
            OpenMarkingList();
            Assert.Equal("5A", Requests("api/Attendance/GetAttendanceEntries").Single().Query["classId"]);
            // Each tap hits the first P on screen: the first tap turns the first student to A, so
            // the second tap reaches the second student, and the third student stays at P.
            Do("tap P");
            Do("tap P");
            Assert.True(Phone.WaitUntil(() => Requests("api/Attendance/SaveAttendance").Count == 2));
            var screen = Phone.Screen;
            Assert.Contains("- Ali Hassan | [ A ]", screen);
            Assert.Contains("- Mona Saleh | [ A ]", screen);
            Assert.Contains("- Youssef Karim | [ P ]", screen);
            // One save request is expected per tap, in tap order, each carrying the changed entry
            // as JSON in the attendance query value.
            var saved = Requests("api/Attendance/SaveAttendance").Select(r => r.Query["attendance"]).ToList();
            Assert.Contains("\"StudentId\":\"301\",\"AttendanceTypeId\":\"A\"", saved[0]);
            Assert.Contains("\"StudentId\":\"302\",\"AttendanceTypeId\":\"A\"", saved[1]);
            Assert.All(Requests("api/Attendance/SaveAttendance"), r => Assert.Equal("1", r.Query["periodId"]));
        }

        [Fact]
        public void TheCommentPopupStoresTheCommentOnTheEntryAndSavesIt()
        {
            OpenMarkingList();
            // Opens the comment popup for the first student, whose comment picker is reached by
            // the label typed below. Choosing Other (item id 0) and typing free text is expected
            // to keep id 0 on the entry, yet send a null CommentId with the text in OtherComments.
            Do("tap comment_icon.png");
            Do("type \"Select Grade\" Other");
            Do("type \"Write comment here\" Came with a note");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Attendance saved.")), Phone.Screen);
            var entry = ((StudentAttendanceForm)CurrentForm).AttendanceEntries[0];
            Assert.Equal(0, entry.AttendanceCommentId);
            Assert.Equal("Came with a note", entry.OtherComments);
            Assert.Contains("\"StudentId\":\"301\",\"AttendanceTypeId\":\"P\",\"IsExcused\":false,\"CommentId\":null,\"OtherComments\":\"Came with a note\"",
                Requests("api/Attendance/SaveAttendance").Single().Query["attendance"]);
        }

        [Fact]
        public void TheRefusalOfAMarkIsShownAndASearchWithoutAClassIsRefused()
        {
            OpenMarkingList();
            // Rewritten after the list is open, so only the mark below is refused.
            Answer("api/Attendance/SaveAttendance", @"[ { ""answer"": { ""Success"": false, ""Message"": ""Attendance for this period is closed."" } } ]");
            Do("tap P");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Attendance for this period is closed.")), Phone.Screen);
            Do("tap OK");

            // Choosing another grade loads classes a second time and no class is chosen for it, so
            // Search is refused on the phone, the filter form stays on top and no second entries
            // request is made.
            Do("tap Search Attendance");
            WaitFor<StudentAttendanceFilterForm>();
            Do("type \"Select Grade\" Grade 6");
            Assert.True(Phone.WaitUntil(() => Requests("api/Attendance/GetClasses").Count == 2));
            Assert.Contains("Please select class", Do("tap Search"));
            Assert.IsType<StudentAttendanceFilterForm>(CurrentForm);
            Assert.Single(Requests("api/Attendance/GetAttendanceEntries"));
        }

        [Fact]
        public void TheParentSeesTheChildsAttendanceOfATypeAndOfTheRangeChosen()
        {
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Student Attendance");
            WaitFor<AttendanceForm>();
            // An entry without IsExcused or Comments is expected to show as not excused with the
            // no-comments text.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- Late | 07 Dec 2026 | Not Excused | No comments available")), Phone.Screen);
            var screen = Phone.Screen;
            // From the fallback answer, 18 present out of 20 working days gives 18 / 20 = 90 %,
            // and the absent and late counts match the one entry of each type.
            Assert.Contains("Present 18, Absent 1, Late 1", screen);
            Assert.Contains("90 %", screen);
            Assert.Contains("- Absent | 02 Dec 2026 | Excused | Comment : Sick", screen);
            // The default login lists two children; the first one's id is used without a choice
            // being made.
            Assert.Equal("101", Requests("api/Attendance/GetStudentAttendance").Single().Query["studentId"]);

            Do("tap All");
            Assert.DoesNotContain("07 Dec 2026", Do("tap Absent"));

            Do("tap Search Attendance");
            WaitFor<AttendancePageFilterForm>();
            Do("type \"From Date\" 2026-11-01");
            Do("type \"To Date\" 2026-11-30");
            Do("tap Search");
            WaitFor<AttendanceForm>();
            // This range matches the first case: 20 of 20 days gives 100 %, and its empty entry
            // list shows the no-records text.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("100 %")), Phone.Screen);
            Assert.Contains("No attendance records found.", Phone.Screen);
            Assert.Equal("2026-11-30", Requests("api/Attendance/GetStudentAttendance").Last().Query["toDate"]);
        }
    }
}
