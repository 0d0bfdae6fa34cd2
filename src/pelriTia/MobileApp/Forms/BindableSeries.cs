/*
 * Declares no members; only the inherited change notification applies.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableSeries : BindableViewBase
    {
    }
}
