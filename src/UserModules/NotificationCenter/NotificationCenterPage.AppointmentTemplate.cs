/*
 * Builds in code the list cell for one appointment on the notification page. The cell is a padded
 * stack holding a bordered frame, and the frame holds a two-column grid of three bound labels. The
 * labels read StudentName, ClassName, BookingDateTimeFormatted, StatusColor and StatusText from
 * the cell's binding context. Styles, border color and a color converter come from application
 * resources.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.NotificationCenter;

public partial class NotificationCenterPage : ContentPage
{
    private sealed partial class AppointmentTemplateLoader
    {
        /// <summary>
        /// Builds a new cell and control tree on every call, so each row gets its own controls. The
        /// return type is object, so callers must cast it.
        /// </summary>
        internal object LoadDataTemplate()
        {
            ViewCell viewCell = new ViewCell();

            StackLayout stackLayout = new StackLayout
            {
                Padding = new Thickness(5.0)
            };

            Frame frame = new Frame
            {
                CornerRadius = 5f,
                HasShadow = false
            };
            // A dynamic resource rather than a fixed value, so the border color follows the
            // "BorderColor" resource if it changes at runtime.
            frame.SetDynamicResource(Frame.BorderColorProperty, "BorderColor");
            frame.Padding = new Thickness(10.0, 8.0, 10.0, 8.0);
            frame.IsClippedToBounds = true;

            Grid grid = new Grid
            {
                RowSpacing = 0.0,
                Padding = new Thickness(5.0, 5.0, 5.0, 5.0),
                Margin = new Thickness(0.0, 0.0, 5.0, 0.0)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Star widths split the grid's remaining width 0.7 to 0.3; for example, 200 units of
            // width give 140 to the title and date column and 60 to the status column.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });

            Label titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, new Binding("StudentName"));
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.MaxLines = 1;
            titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "TitleLabelStyle");

            // The spans join the two bound values with a separator, so StudentName "Ann" and
            // ClassName "Math" show as "Ann - Math".
            FormattedString formattedString = new FormattedString();
            Span studentSpan = new Span();
            studentSpan.SetBinding(Span.TextProperty, new Binding("StudentName"));
            formattedString.Spans.Add(studentSpan);
            Span separatorSpan = new Span
            {
                Text = " - "
            };
            formattedString.Spans.Add(separatorSpan);
            Span classSpan = new Span();
            classSpan.SetBinding(Span.TextProperty, new Binding("ClassName"));
            formattedString.Spans.Add(classSpan);
            titleLabel.FormattedText = formattedString;
            grid.Children.Add(titleLabel);

            Label dateLabel = new Label();
            dateLabel.SetBinding(Label.TextProperty, new Binding("BookingDateTimeFormatted"));
            Grid.SetRow(dateLabel, 1);
            Grid.SetColumn(dateLabel, 0);
            dateLabel.SetDynamicResource(VisualElement.StyleProperty, "DateLabelStyle");
            // Spanning both columns lets the date run under the status label instead of stopping
            // at the 0.7 column.
            Grid.SetColumnSpan(dateLabel, 2);
            dateLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            grid.Children.Add(dateLabel);

            Label statusLabel = new Label();
            Grid.SetColumn(statusLabel, 1);
            Grid.SetRow(statusLabel, 0);
            // When the lookup finds nothing or the resource is not an IValueConverter, this is
            // null and the binding passes StatusColor to TextColor without conversion.
            IValueConverter colorCodeConverter = FindResource("ColorCodeConverter") as IValueConverter;
            statusLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor", converter: colorCodeConverter));
            statusLabel.VerticalOptions = LayoutOptions.Center;
            statusLabel.HorizontalOptions = LayoutOptions.End;
            statusLabel.VerticalTextAlignment = TextAlignment.Start;
            statusLabel.FontAttributes = FontAttributes.Bold;
            statusLabel.HeightRequest = 20.0;
            statusLabel.SetBinding(Label.TextProperty, new Binding("StatusText"));
            grid.Children.Add(statusLabel);

            frame.Content = grid;
            stackLayout.Children.Add(frame);
            viewCell.View = stackLayout;
            return viewCell;
        }

        /// <summary>
        /// Searches only Application.Current.Resources, not the page's own resources. It returns
        /// null when there is no current application or the key is absent.
        /// </summary>
        private static object FindResource(string key)
        {
            object value = null;
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
