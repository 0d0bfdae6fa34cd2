using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaClassView : BindableViewBase
    {
    }
}
