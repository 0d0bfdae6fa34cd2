namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The view model of AlertsPage, which shows only the common header with its title.
    /// </summary>
    public class AlertsForm : ViewModelBase
    {
    }
}
