using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaView : BindableViewBase
    {
    }
}
