using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaWeeklyGroupEdit : BindableViewBase
    {
    }
}
