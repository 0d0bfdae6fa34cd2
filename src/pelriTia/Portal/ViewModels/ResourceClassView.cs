namespace pelriTia.Portal.ViewModels
{
    public class ResourceClassView
    {
    }
}
