// Stand-in for the HTML editor control (TEditor, not served on NuGet): an editor of the HTML
// text; there is no web view on this phone, so a script it is given runs nowhere.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TEditor.Abstractions
{
    public class HtmlEditor : Editor
    {
        /// <summary>The editor that the page's scripts go to: this one.</summary>
        public HtmlEditor HtmlEditorInstance => this;

        public Task StartEditorAsync() => Task.CompletedTask;

        /// <summary>No script engine: the script has no effect and gives no result.</summary>
        public Task<string> EvaluateJavaScriptAsync(string script) => Task.FromResult<string>(null);
    }
}
