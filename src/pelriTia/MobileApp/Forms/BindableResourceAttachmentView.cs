using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourceAttachmentView : BindableViewBase
    {
    }
}
