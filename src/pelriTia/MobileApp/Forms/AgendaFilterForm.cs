/*
 * Declares a form type that only passes an optional ReactiveUI host screen, null by default, to
 * its base form.
 */
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class AgendaFilterForm : CalendarForm
    {
        public AgendaFilterForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
