using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A DatePicker in the app's own look (a platform renderer draws it; none runs here).
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
    }
}
