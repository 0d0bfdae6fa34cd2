using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The quick post page's form: registered, but nothing in the app leads there or tells what
    /// it holds, so it has only the common header.
    /// </summary>
    public class QuickPostForm : ViewModelBase
    {
        public QuickPostForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
