using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableCalendarView : BindableViewBase
    {
    }
}
