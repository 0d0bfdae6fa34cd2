namespace pelriTia.Portal.ViewModels
{
    public class ResourceView
    {
    }
}
