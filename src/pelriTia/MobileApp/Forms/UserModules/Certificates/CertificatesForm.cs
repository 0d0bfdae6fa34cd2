using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.Certificates
{
    /// <summary>
    /// The certificates page's form. AppBootsrapper registers the page, and nothing in this version says what
    /// it holds or leads to it; it holds the common header's state and the page title.
    /// </summary>
    public class CertificatesForm : ViewModelBase
    {
        public CertificatesForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.CertificatesPageTitle;
        }
    }
}
