/*
 * Builds a list-row template for the chat page in which each row shows an item's UserName as gray
 * description text above a thin full-width divider. Colors and styles come from a lookup helper
 * that checks the page's own resources first and then the application's.
 */
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using FFImageLoading.Forms;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;


namespace pelriTia.MobileApp.Views
{
    public partial class SendMessagePage : ContentPageBase<SendMessageForm>
    {
        private string[] tabString = {"Chat Room","Create Chat Room", "Create Private Chat"};

        private DataTemplate CreateUserNameTemplate()
        {
            // The factory runs for each cell the list creates, so every row gets its own label,
            // separator and layout.
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "UserName");
                label.TextColor = (Color)FindStaticResource("GrayTextColor");
                // TextColor set directly is a local value, so it overrides any text color the
                // style supplies.
                label.Style = (Style)FindStaticResource("DescriptionLabelStyle");

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)FindStaticResource("BorderColor"),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5)
                };
                layout.Children.Add(label);
                // The label comes before the separator, so the divider sits under the name.
                layout.Children.Add(separator);

                return new ViewCell { View = layout };
            });
        }

        private object FindStaticResource(string key)
        {
            // Page resources come first, so a page can override an app-wide key of the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // If the key is in neither dictionary, the indexer throws instead of returning null.
            return Application.Current.Resources[key];
        }
    }
}
