using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.DigitalPass
{
    /// <summary>
    /// The digital pass page's form. AppBootsrapper registers the page, and nothing in this version says what
    /// it holds or leads to it; it holds the common header's state and the page title.
    /// </summary>
    public class DigitalPassForm : ViewModelBase
    {
        public DigitalPassForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.DigitalPassPageTitle;
        }
    }
}
