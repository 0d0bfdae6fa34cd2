/*
 * A file of an exam: its name, stored path and URL.
 */
namespace pelriTia.Portal.ViewModels
{
    public class ExamFiles
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FileUrl { get; set; }
    }
}
