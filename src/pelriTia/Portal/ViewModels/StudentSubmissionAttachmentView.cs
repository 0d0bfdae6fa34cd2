/*
 * A file attached to a student's submission: submission id, file and URL.
 */
namespace pelriTia.Portal.ViewModels
{
    public class StudentSubmissionAttachmentView
    {
        public int StudentSubmissionId { get; set; }
        public string AttachmentFile { get; set; }
        public string AttachmentUrl { get; set; }
    }
}
