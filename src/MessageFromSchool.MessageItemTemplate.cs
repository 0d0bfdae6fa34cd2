/*
 * Builds in code the card template for this page's message list: each item becomes a ViewCell
 * holding a padded StackLayout, a white bordered Frame and a three-row grid of name, brief and
 * date labels bound to the item's properties. Styles, colors and the color converter are found by
 * key, first in the page's own resources and then in the application's.
 */
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchool : ContentPageBase<MessageFromSchoolForm>
    {
        public MessageFromSchool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the card shown for each message in the list.
        /// </summary>
        private DataTemplate CreateMessageItemTemplate()
        {
            // The factory runs each time the list needs a new cell, so every cell gets its own
            // grid and labels and repeats the resource lookups.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                // Three auto-height rows stack name, brief and date from top to bottom in one
                // auto-width column, so each row takes only the height its label needs.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var nameLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 7),
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("TitleLabelStyle")
                };
                nameLabel.SetBinding(Label.TextProperty, "CustomAlertsName");
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                // The color binding is set directly on the label, so it takes precedence over any
                // text color set in TitleLabelStyle.
                nameLabel.SetBinding(Label.TextColorProperty,
                    new Binding("CategoryColor", converter: (IValueConverter)FindResource("ColorCodeConverter")));
                grid.Children.Add(nameLabel);

                // The brief may run to two lines before it is cut off with an ellipsis, while the
                // name is held to one.
                var briefLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 7),
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("DescriptionLabelStyle")
                };
                briefLabel.SetBinding(Label.TextProperty, "CustomAlertsBrief");
                Grid.SetRow(briefLabel, 1);
                Grid.SetColumn(briefLabel, 0);
                grid.Children.Add(briefLabel);

                var dateLabel = new Label();
                dateLabel.SetBinding(Label.TextProperty, "FormattedExpiryDate");
                Grid.SetRow(dateLabel, 2);
                Grid.SetColumn(dateLabel, 0);
                dateLabel.Style = (Style)FindResource("DateLabelStyle");
                // A directly set color wins over a color in DateLabelStyle.
                dateLabel.TextColor = (Color)FindResource("LightGrayColor");
                grid.Children.Add(dateLabel);

                var frame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Padding = new Thickness(10, 8, 10, 8),
                    BorderColor = (Color)FindResource("BorderColor"),
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    Content = grid
                };

                var stack = new StackLayout
                {
                    Padding = new Thickness(5, 5, 5, 5)
                };
                stack.Children.Add(frame);

                return new ViewCell { View = stack };
            });
        }

        /// <summary>
        /// Page resources win over application resources; a key missing from both makes the
        /// application dictionary's indexer throw, and a value of the wrong type makes the caller's
        /// cast fail.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
