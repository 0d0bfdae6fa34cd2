/*
 * Declares no members; it adds nothing to what BindableViewBase provides.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableFormFieldsView : BindableViewBase
    {
    }
}
