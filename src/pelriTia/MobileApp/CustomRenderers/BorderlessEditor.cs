using Xamarin.Forms;

namespace pelriTia.MobileApp.CustomRenderers
{
    /// <summary>An Editor that a platform renderer draws without a border; none runs here.</summary>
    public class BorderlessEditor : Editor
    {
    }
}
