// Stand-in for DLToolkit.Forms.Controls.FlowListView (not served on NuGet): the app only derives
// from FlowListView (Customcontrols/CarouselImageList), so it is a Xamarin.Forms list view.
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
    }
}
