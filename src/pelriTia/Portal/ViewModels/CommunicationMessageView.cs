namespace pelriTia.Portal.ViewModels
{
    public class CommunicationMessageView
    {
    }
}
