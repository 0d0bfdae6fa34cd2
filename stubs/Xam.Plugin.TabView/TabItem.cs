// Stand-in for Xam.Plugin.TabView (not served on NuGet): one tab, its header text and its content.
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabItem : BindableObject
    {
        public string HeaderText { get; set; }

        public View Content { get; set; }
    }
}
