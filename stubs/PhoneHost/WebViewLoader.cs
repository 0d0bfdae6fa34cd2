// Stand-in for the phone's web view: as a platform web view does, it tells the page each address
// it goes to (WebView.Navigating, which may cancel) and that it got there (Navigated). It loads only
// addresses on this machine (the portal stand-in; the phone has no other network) and follows their
// redirects; it shows no page content.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PhoneHost
{
    static class WebViewLoader
    {
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>Loads the address of every web view that the app's pages hold, whenever it is set.</summary>
        public static void Attach(Application app)
        {
            app.DescendantAdded += (sender, e) =>
            {
                if (e.Element is WebView webView)
                {
                    webView.PropertyChanged += (s, args) =>
                    {
                        if (args.PropertyName == WebView.SourceProperty.PropertyName)
                            Load(webView);
                    };
                    Load(webView);
                }
            };
        }

        static async void Load(WebView webView)
        {
            if (!(webView.Source is UrlWebViewSource source) || !Uri.TryCreate(source.Url, UriKind.Absolute, out Uri address))
                return;
            // A web view starts loading once the page that holds it is shown, not while it is being
            // put on the screen.
            await Task.Yield();
            for (int hops = 0; hops < 10; hops++)
            {
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, address.ToString());
                webView.SendNavigating(navigating);
                if (navigating.Cancel)
                    return;
                WebNavigationResult result = WebNavigationResult.Success;
                if (address.IsLoopback && (address.Scheme == Uri.UriSchemeHttp || address.Scheme == Uri.UriSchemeHttps))
                {
                    try
                    {
                        using (HttpResponseMessage response = await Client.GetAsync(address))
                        {
                            if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                            {
                                address = new Uri(address, response.Headers.Location);
                                continue;
                            }
                            result = response.IsSuccessStatusCode ? WebNavigationResult.Success : WebNavigationResult.Failure;
                        }
                    }
                    catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                    {
                        result = WebNavigationResult.Failure;
                    }
                }

                webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, address.ToString(), result));
                return;
            }
        }
    }
}
