/*
 * A file attached to a resource: its name and path.
 */
namespace pelriTia.Portal.ViewModels
{
    public class ResourceAttachmentView
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
