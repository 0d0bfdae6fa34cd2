// Stand-in for HtmlLabel.Forms.Plugin (not served on NuGet): a label whose text is HTML. The
// phone draws no markup, so the label shows the text with its tags taken out.
using System.Net;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == TextProperty.PropertyName && Text != null && Regex.IsMatch(Text, "<[^>]+>|&\\w+;"))
                Text = WebUtility.HtmlDecode(Regex.Replace(Text, "<[^>]+>", string.Empty));
        }
    }
}
