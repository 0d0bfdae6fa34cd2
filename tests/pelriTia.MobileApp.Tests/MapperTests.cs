/*
 * Calls Mapper.Map on single objects to pin how fields pair up between the portal's view and edit
 * models and the app's bindable models, including fields with different names and values that
 * change on the way.
 */
using System;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.EditModels;
using pelriTia.Portal.ViewModels;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    /// <summary>The server-to-screen maps that AppBootsrapper builds at start.</summary>
    public class MapperTests : AppTest
    {
        [Fact]
        public void AServerAttachmentGetsItsDevicePathFromItsFilePath()
        {
            // FileDevicePath is filled from FilePath, and FilePath itself is kept as well.
            var file = Mapper.Map<BindableAttachmentFileView>(new AttachmentFileView { DisplayName = "Report", FileName = "r.pdf", FilePath = "files/r.pdf" });
            Assert.Equal("files/r.pdf", file.FileDevicePath);
            Assert.Equal("files/r.pdf", file.FilePath);
            Assert.Equal("Report", file.DisplayName);
        }

        [Fact]
        public void ASubmissionAttachmentMapsItsDifferentlyNamedFieldsBothWays()
        {
            // ParentFieldId, FileName and FilePath go to StudentSubmissionId, AttachmentFile and
            // AttachmentUrl. Mapping back, AttachmentFile fills DisplayName.
            var toServer = Mapper.Map<StudentSubmissionAttachmentView>(new BindableAttachmentFileView { ParentFieldId = 7, FileName = "essay.docx", FilePath = "up/essay.docx" });
            Assert.Equal(7, toServer.StudentSubmissionId);
            Assert.Equal("essay.docx", toServer.AttachmentFile);
            Assert.Equal("up/essay.docx", toServer.AttachmentUrl);

            var toScreen = Mapper.Map<BindableAttachmentFileView>(toServer);
            Assert.Equal(7, toScreen.ParentFieldId);
            Assert.Equal("essay.docx", toScreen.DisplayName);
        }

        [Fact]
        public void AnAttendanceEntryWithoutACommentSendsNoCommentId()
        {
            // A comment id of 0 becomes a null CommentId, while 3 passes through unchanged. A full
            // date-and-time string parses to the matching DateTime, and mapping with bare times
            // still succeeds.
            var edit = Mapper.Map<AttendanceDetailsEdit>(new BindableAttendanceEntryView { AttendanceCommentId = 0, LateTime = "2026-12-14 08:10", LeaveEarlyTime = "2026-12-14 13:30" });
            Assert.Null(edit.CommentId);
            Assert.Equal(new DateTime(2026, 12, 14, 8, 10, 0), edit.LateTime);
            Assert.Equal(3, Mapper.Map<AttendanceDetailsEdit>(new BindableAttendanceEntryView { AttendanceCommentId = 3, LateTime = "08:10", LeaveEarlyTime = "13:30" }).CommentId);
        }
    }
}
