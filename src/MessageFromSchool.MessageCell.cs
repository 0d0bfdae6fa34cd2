/*
 * Builds, in code, the ViewCell for one message entry: a white, rounded, bordered frame inside a
 * padded stack, holding a grid with a one-line name label above a date label. Both labels bind by
 * property path to the cell's binding context, so the cell suits any item exposing
 * CustomAlertsName and CustomAlertsCheckedDate. Styles, colors and the converter come from
 * FindStaticResource, which checks the page first, then the application.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchool : ContentPageBase<MessageFromSchoolForm>
    {
        private ViewCell CreateMessageCell()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var nameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Start,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            nameLabel.SetBinding(Label.TextProperty, "CustomAlertsName");
            // Visibility is bound to the same property as the text, passed through the converter
            // stored under "VisiblityConverter".
            nameLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("CustomAlertsName", converter: (IValueConverter)FindStaticResource("VisiblityConverter")));
            nameLabel.Style = (Style)FindStaticResource("TitleLabelStyle");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            var dateLabel = new Label();
            dateLabel.SetBinding(Label.TextProperty, "CustomAlertsCheckedDate");
            Grid.SetRow(dateLabel, 1);
            Grid.SetColumn(dateLabel, 0);
            dateLabel.Style = (Style)FindStaticResource("DateLabelStyle");
            // Color is a value type, so this cast needs the key to resolve; a null from
            // FindStaticResource throws on unboxing.
            dateLabel.TextColor = (Color)FindStaticResource("LightGrayColor");
            grid.Children.Add(dateLabel);

            var frame = new Frame
            {
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(10, 8, 10, 8),
                BorderColor = (Color)FindStaticResource("BorderColor"),
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                Content = grid
            };

            // The stack's 5-unit padding on every side spaces neighbouring cells apart around each
            // frame.
            var stack = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5)
            };
            stack.Children.Add(frame);

            return new ViewCell { View = stack };
        }

        /// <summary>
        /// A page-level entry wins over an application-level entry with the same key; null comes
        /// back when neither has it, which Style casts pass through unchanged.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
