/*
 * Sends requests to the school's portal: each route is resolved against a base address, a bearer
 * header is added when a refreshed token exists, and the JSON answer is read into the requested
 * type. PostRequest and GetObject both go through Send; PostRequest always shows and hides the
 * processing indicator, while GetObject lets its caller choose and can also cache the answer under
 * the route. One static HttpClient serves every request, one indicator popup at a time is tracked
 * in a static field, and AppSettings.Current.IsBusy is set while a request runs.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using pelriTia.MobileApp.Views;
using pelriTia.MobileApp.Views.PopUpViews;
using Rg.Plugins.Popup.Services;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// Requests to the school's portal: the route is relative to the portal address, the answer
    /// is JSON read into the asked type, and the processing indicator shows while it runs.
    /// </summary>
    public static class ApiHelper
    {
        /// <summary>
        /// GetObject accepts this value but never reads it; caching follows isEnableCaching alone.
        /// </summary>
        public enum CacheTypeParam
        {
            CachingDisabled
        }

        /// <summary>
        /// Shared by every request, so connections are reused rather than opened per call.
        /// </summary>
        static readonly HttpClient _client = new HttpClient();
        /// <summary>
        /// The indicator popup now shown, or null; it keeps a second show call from pushing another
        /// one.
        /// </summary>
        static ProcessingIndicatorPage _processingIndicator;

        public static async Task<T> PostRequest<T>(string relativeUrl, string baseUrl, HttpContent body = null)
        {
            return await Send<T>(HttpMethod.Post, relativeUrl, baseUrl, true, true, body);
        }

        /// <summary>
        /// GET from the portal address. With isEnableCaching the answer is also stored under the
        /// route, for the pages that read it back when offline.
        /// </summary>
        public static async Task<T> GetObject<T>(string url, bool isEnableCaching, bool showProcessingIndicator, bool hideProcessingIndicator, CacheTypeParam cacheType)
        {
            var result = await Send<T>(HttpMethod.Get, url, Forms.AppSettings.Current.ApiUrl, showProcessingIndicator, hideProcessingIndicator);
            // A failed request throws before this line, so the cache keeps its previous entry
            // under that route.
            if (isEnableCaching)
                await ICCacheManager.SaveObject(url, result);
            return result;
        }

        public static async Task ShowProcessingIndicatorPopup()
        {
            if (_processingIndicator == null)
            {
                _processingIndicator = new ProcessingIndicatorPage();
                await PopupNavigation.Instance.PushAsync(_processingIndicator, false);
            }
        }

        public static async Task HideProcessingIndicatorPopup()
        {
            // The field is cleared before the await, so a show call that runs meanwhile pushes a
            // fresh indicator instead of seeing one that is being removed.
            var indicator = _processingIndicator;
            _processingIndicator = null;
            // A popup already closed elsewhere, such as by PopAllAsync on the back button, is not
            // removed a second time.
            if (indicator != null && PopupNavigation.Instance.PopupStack.Contains(indicator))
                await PopupNavigation.Instance.RemovePageAsync(indicator, false);
        }

        static async Task<T> Send<T>(HttpMethod method, string relativeUrl, string baseUrl, bool showProcessingIndicator, bool hideProcessingIndicator, HttpContent body = null)
        {
            if (showProcessingIndicator)
                await ShowProcessingIndicatorPopup();
            Forms.AppSettings.Current.IsBusy = true;
            try
            {
                // Resolution follows URI rules: a base ending in /api/ with route items gives
                // /api/items, but a base ending in /api without the slash gives /items; an
                // absolute route ignores the base.
                var request = new HttpRequestMessage(method, new Uri(new Uri(baseUrl), relativeUrl)) { Content = body };
                if (!string.IsNullOrEmpty(App.RefreshedToken))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", App.RefreshedToken);
                HttpResponseMessage answer;
                try
                {
                    answer = await _client.SendAsync(request);
                }
                catch (HttpRequestException)
                {
                    // No answer at all: the portal cannot be reached.
                    await PopupNavigation.Instance.PushAsync(new NetworkAlertPopup());
                    // Rethrown so the caller's own error handling still runs after the network
                    // popup.
                    throw;
                }
                using (var response = answer)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A non-success status throws with its code and reason, as 404 Not Found,
                    // which DisplayException then shows as the message.
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}");
                    return JsonConvert.DeserializeObject<T>(content);
                }
            }
            finally
            {
                // Runs on success and on every throw, so IsBusy is always reset and the indicator
                // is hidden when asked.
                Forms.AppSettings.Current.IsBusy = false;
                if (hideProcessingIndicator)
                    await HideProcessingIndicatorPopup();
            }
        }
    }
}
