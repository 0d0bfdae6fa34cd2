using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.Conduct
{
    /// <summary>
    /// The conduct search page's form. Nothing in this version leads to the page (the conduct
    /// list is searched through its filter popup); it holds only the common header's state.
    /// </summary>
    public class ConductSearchForm : ViewModelBase
    {
        public ConductSearchForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
