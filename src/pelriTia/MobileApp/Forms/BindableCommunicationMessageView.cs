using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableCommunicationMessageView : BindableViewBase
    {
    }
}
