namespace pelriTia.Portal.ViewModels
{
    public class DataCollectionFormView
    {
    }
}
