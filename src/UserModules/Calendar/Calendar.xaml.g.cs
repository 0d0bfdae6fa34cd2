using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Calendar
{
    public partial class Calendar : ContentPage
    {
        private object CreateWorkTypeItemView()
        {
            var colorCodeConverter = FindStaticResource("ColorCodeConverter") as IValueConverter;

            var colorFill = new StackLayout();
            colorFill.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ParentItem.WorkTypeColor", converter: colorCodeConverter));

            var colorDot = new Frame
            {
                HeightRequest = 30,
                WidthRequest = 30,
                CornerRadius = 15,
                Padding = new Thickness(0),
                Scale = 0.3,
                Margin = new Thickness(0),
                HasShadow = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsClippedToBounds = true,
                Content = colorFill
            };

            var keySpan = new Span();
            keySpan.SetBinding(Span.TextProperty, new Binding("Key"));

            var keyLabel = new Label
            {
                FontSize = 12,
                Padding = new Thickness(0),
                Style = FindStaticResource("DescriptionLabelStyle") as Style,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0),
                FormattedText = new FormattedString { Spans = { keySpan } }
            };
            keyLabel.SetBinding(Label.TextColorProperty, new Binding("ParentItem.WorkTypeColor", converter: FindStaticResource("ColorCodeConverter") as IValueConverter));

            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
            root.Children.Add(colorDot);
            root.Children.Add(keyLabel);
            return root;
        }

        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
