// Stand-in for HtmlLabel.Forms.Plugin (not served on NuGet): a Label that shows HTML text, here
// through the Label's own HTML text type.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}
