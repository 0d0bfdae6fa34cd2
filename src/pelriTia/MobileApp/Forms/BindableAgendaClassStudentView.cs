using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaClassStudentView : BindableViewBase
    {
    }
}
