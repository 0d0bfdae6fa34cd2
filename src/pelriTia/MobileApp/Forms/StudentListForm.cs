/*
 * Page view model with no state or behaviour of its own. It only passes an optional host screen to
 * ViewModelBase.
 */
using pelriTia.MobileApp.Helpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class StudentListForm : ViewModelBase
    {
        public StudentListForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
