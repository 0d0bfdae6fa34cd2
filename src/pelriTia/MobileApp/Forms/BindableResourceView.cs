using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourceView : BindableViewBase
    {
    }
}
