using Xamarin.Forms;

namespace pelriTia.MobileApp.Helpers
{
    public static class TranslateExtensions
    {
        /// <summary>The app's text for the key (TextResource), else the key itself.</summary>
        public static string Translate(this Page page, string text)
        {
            return TextResource.ResourceManager.GetString(text) ?? text;
        }
    }
}
