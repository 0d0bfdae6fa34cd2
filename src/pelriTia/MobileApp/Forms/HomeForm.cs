/*
 * Home page view model: its constructor sets the home title and shows the menu, and IsPageLoaded
 * is a plain bindable flag that this code only stores.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The landing page after login.
    /// </summary>
    public class HomeForm : ViewModelBase
    {
        bool _isPageLoaded;
        public bool IsPageLoaded
        {
            get => _isPageLoaded;
            set => this.RaiseAndSetIfChanged(ref _isPageLoaded, value);
        }

        public HomeForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.HomePageTitle;
            MenuVisible = true;
        }
    }
}
