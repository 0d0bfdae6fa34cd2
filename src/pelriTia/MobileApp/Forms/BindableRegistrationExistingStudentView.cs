using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableRegistrationExistingStudentView : BindableViewBase
    {
    }
}
