using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourceClassView : BindableViewBase
    {
    }
}
