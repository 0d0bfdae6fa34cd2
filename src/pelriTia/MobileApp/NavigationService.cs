using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Splat;

namespace pelriTia.MobileApp
{
    /// <summary>
    /// Opens a page by its view model on the app's router; AppBootsrapper maps the view model to
    /// the page, so the page key only names it for the reader.
    /// </summary>
    public class NavigationService
    {
        public async Task PushAsync(string pageKey, object pageModel)
        {
            await Locator.Current.GetService<IScreen>().Router.Navigate.Execute((IRoutableViewModel)pageModel);
        }
    }
}
