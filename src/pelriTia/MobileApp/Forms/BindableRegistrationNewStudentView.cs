using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableRegistrationNewStudentView : BindableViewBase
    {
    }
}
