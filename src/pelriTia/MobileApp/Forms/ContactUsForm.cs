/*
 * Holds the address of the school's contact page for a web view to bind to. The constructor starts
 * one portal request, and its string result becomes WebViewUrl. If the request fails, the error is
 * shown under the page title and the address is left unset.
 */
using System;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The school's contact page, shown in a web view; the portal says its address.
    /// </summary>
    public class ContactUsForm : ViewModelBase
    {
        string _webViewUrl;
        public string WebViewUrl
        {
            get => _webViewUrl;
            set => this.RaiseAndSetIfChanged(ref _webViewUrl, value);
        }

        public ContactUsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // A constructor cannot await, so the address arrives after construction and WebViewUrl
            // stays null until then.
            GetContactUsUrl();
        }

        async void GetContactUsUrl()
        {
            try
            {
                // The request asks the portal with caching disabled, so each new page fetches the
                // address again.
                WebViewUrl = await ApiHelper.GetObject<string>(TextResource.ContactUsApiUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
    }
}
