namespace pelriTia.Portal.ViewModels
{
    public class DataCollectionFieldsView
    {
    }
}
