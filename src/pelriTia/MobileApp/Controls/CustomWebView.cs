using Xamarin.Forms;

namespace pelriTia.MobileApp.Controls
{
    /// <summary>A WebView that shows the HTML text it is given.</summary>
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty HtmlContentProperty = BindableProperty.Create(nameof(HtmlContent), typeof(string), typeof(CustomWebView),
            propertyChanged: (bindable, oldValue, newValue) => ((CustomWebView)bindable).Source = new HtmlWebViewSource { Html = (string)newValue });

        public string HtmlContent
        {
            get => (string)GetValue(HtmlContentProperty);
            set => SetValue(HtmlContentProperty, value);
        }
    }
}
