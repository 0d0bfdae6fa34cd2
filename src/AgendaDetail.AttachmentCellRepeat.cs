/*
 * Builds in code the list cell for one attachment: a horizontal row with a fixed icon and a title
 * label. The row's visibility and the label's text both bind to the item's Title. Styles and the
 * converter are looked up first in the page's resources, then in the application's.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class AgendaDetail : ContentPageBase<Forms.AgendaDetailForm>
    {
        private ViewCell CreateAttachmentCell()
        {
            var attachmentLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The converter turns the Title value into the row's visibility.
            attachmentLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Title", converter: (IValueConverter)FindStaticResource("visiblityConverter")));

            var attachmentIcon = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(4, 0, 0, 0),
                DownsampleToViewSize = true,
                Source = "attachment_icon.png"
            };
            attachmentLayout.Children.Add(attachmentIcon);

            var attachmentTitle = new Label
            {
                MaxLines = 2,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindStaticResource("AttachmentTextStyle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            attachmentTitle.SetBinding(Label.TextProperty, "Title");
            attachmentLayout.Children.Add(attachmentTitle);

            return new ViewCell { View = attachmentLayout };
        }

        private object FindStaticResource(string key)
        {
            // Page-level keys win over application-level ones; TryGetValue avoids throwing when
            // the page lacks the key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Yields null when no Application is running.
            return Application.Current?.Resources[key];
        }
    }
}
