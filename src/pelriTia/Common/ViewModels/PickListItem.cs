namespace pelriTia.Common.ViewModels
{
    public class PickListItem
    {
    }
}
