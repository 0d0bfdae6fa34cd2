using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>
    /// A DatePicker that a platform renderer draws without the underline; none runs here.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
    }
}
