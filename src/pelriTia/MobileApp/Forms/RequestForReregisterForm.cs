using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The re-registration request page's form: registered, but no registration page leads there
    /// or tells what it holds, so it has only the common header.
    /// </summary>
    public class RequestForReregisterForm : ViewModelBase
    {
        public RequestForReregisterForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
