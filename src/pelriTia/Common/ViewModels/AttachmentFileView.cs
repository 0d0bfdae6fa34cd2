/*
 * Holds an attachment's display name, file name, path and extension type as settable strings.
 */
namespace pelriTia.Common.ViewModels
{
    public class AttachmentFileView
    {
        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ExtensionType { get; set; }
    }
}
