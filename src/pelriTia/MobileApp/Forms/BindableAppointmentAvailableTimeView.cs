/*
 * Declares an empty bindable type with no properties of its own.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAppointmentAvailableTimeView : BindableViewBase
    {
    }
}
