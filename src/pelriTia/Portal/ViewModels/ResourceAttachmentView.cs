namespace pelriTia.Portal.ViewModels
{
    public class ResourceAttachmentView
    {
    }
}
