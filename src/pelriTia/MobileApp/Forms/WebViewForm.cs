/*
 * View-model holding a single bindable URL that raises change notifications, built on an optional
 * host screen passed to the base class.
 */
using ReactiveUI;
namespace pelriTia.MobileApp.Forms
{
    public class WebViewForm : ViewModelBase
    {
        string _webViewUrl;
        public string WebViewUrl
        {
            get => _webViewUrl;
            set => this.RaiseAndSetIfChanged(ref _webViewUrl, value);
        }

        public WebViewForm(ReactiveUI.IScreen hostscreen = null) : base(hostscreen)
        {
        }
    }
}
