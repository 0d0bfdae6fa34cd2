using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourcesPickListItem : BindableViewBase
    {
    }
}
