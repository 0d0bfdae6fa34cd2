// Stand-in for HtmlLabel.Forms.Plugin (not served on NuGet): a label whose Text is HTML. The
// phone draws no markup, so the label shows its text as given.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
    }
}
