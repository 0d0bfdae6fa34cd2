/*
 * Declares no members; it has only the change events of BindableViewBase.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableStudentBookMasterView : BindableViewBase
    {
    }
}
