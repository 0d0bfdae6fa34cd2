/*
 * Builds the row template for a list of medical incidents. Each row is a white bordered card
 * holding a five-row, two-column grid of labels bound to properties of the row's item. Labels pair
 * a fixed title span with a bound value span through CreateFormattedText and are placed with
 * AddToGrid. Styles, colors and converters come from LookupResource, which checks the page's
 * resources before the application's.
 */
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Medical
{
    public partial class MedicalSearchPage : ContentPageBase<MedicalSearchForm>
    {
        private DataTemplate CreateMedicalIncidentTemplate()
        {
            // The factory runs for each cell the list creates, so every cell gets its own
            // controls. Their bindings resolve against that cell's item.
            return new DataTemplate(() =>
            {
                // There is one Auto row per line of content. The two equal star columns give the
                // type and date labels in row 2 half the width each.
                var grid = new Grid
                {
                    RowSpacing = 5,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
                    }
                };

                var groupLabel = new Label
                {
                    Style = LookupResource("TitleLabelStyle") as Style,
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold
                };
                groupLabel.SetBinding(Label.TextProperty, "MedicalIncidentGroupName");
                // A span of 2 stretches the group name across both columns.
                AddToGrid(grid, groupLabel, 0, 0, 2);

                var treatmentLabel = new Label
                {
                    FormattedText = CreateFormattedText("Treatment : ", "IncidentDetails")
                };
                AddToGrid(grid, treatmentLabel, 1, 0, 2);

                var typeLabel = new Label
                {
                    FormattedText = CreateFormattedText("Type : ", "MedicalIncidentTypeName")
                };
                // The type label sits in column 0 of row 2 and shares that row with the date label
                // in column 1.
                AddToGrid(grid, typeLabel, 2, 0, 1);

                var dateLabel = new Label
                {
                    Style = LookupResource("TitleLabelStyle") as Style,
                    FormattedText = CreateFormattedText("Date : ", "IncidentDate")
                };
                AddToGrid(grid, dateLabel, 2, 1, 1);

                var actionLabel = new Label
                {
                    Style = LookupResource("TitleLabelStyle") as Style,
                    FormattedText = CreateFormattedText("Action(s) Taken : ", "PrimaryActionTitle")
                };
                AddToGrid(grid, actionLabel, 3, 0, 2);

                var commentLabel = new Label
                {
                    Style = LookupResource("TitleLabelStyle") as Style,
                    FormattedText = CreateFormattedText("Comment : ", "IncidentComments")
                };
                // Visibility depends on whatever the VisibilityConverter resource returns for the
                // item's IncidentComments value.
                commentLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IncidentComments", converter: LookupResource("VisibilityConverter") as IValueConverter));
                AddToGrid(grid, commentLabel, 4, 0, 2);

                var noCommentLabel = new Label
                {
                    Style = LookupResource("TitleLabelStyle") as Style
                };
                // This label occupies the same cell (row 4, column 0, span 2) as commentLabel. Its
                // visibility comes from IncidentComments through a different converter,
                // ReverseVisiblityConverter.
                noCommentLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IncidentComments", converter: LookupResource("ReverseVisiblityConverter") as IValueConverter));
                // Unlike the other labels, both spans here are fixed text, so no value span is
                // bound.
                var noCommentText = new FormattedString();
                noCommentText.Spans.Add(new Span
                {
                    Text = "Comment : ",
                    Style = LookupResource("TitleLabelStyle") as Style
                });
                noCommentText.Spans.Add(new Span
                {
                    Text = "No comments available",
                    Style = LookupResource("DescriptionLabelStyle") as Style
                });
                noCommentLabel.FormattedText = noCommentText;
                AddToGrid(grid, noCommentLabel, 4, 0, 2);

                var frame = new Frame
                {
                    CornerRadius = 5,
                    HasShadow = false,
                    Padding = new Thickness(10),
                    BorderColor = (Color)LookupResource("BorderColor"),
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0),
                    Content = grid
                };

                var stackLayout = new StackLayout();
                stackLayout.Children.Add(frame);

                return new ViewCell { View = stackLayout };
            });
        }

        /// <summary>
        /// Returns two spans: the fixed title in TitleLabelStyle and a value span in
        /// DescriptionLabelStyle bound to valuePath. For example, ("Date : ", "IncidentDate") shows
        /// "Date : " followed by the item's IncidentDate. The value span takes its binding context
        /// from the label it ends up in.
        /// </summary>
        private FormattedString CreateFormattedText(string title, string valuePath)
        {
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span
            {
                Text = title,
                Style = LookupResource("TitleLabelStyle") as Style
            });

            var valueSpan = new Span
            {
                Style = LookupResource("DescriptionLabelStyle") as Style
            };
            valueSpan.SetBinding(Span.TextProperty, valuePath);
            formattedString.Spans.Add(valueSpan);

            return formattedString;
        }

        private static void AddToGrid(Grid grid, View view, int row, int column, int columnSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A column span of 1 is already the default, so it is set only when larger. A value of
            // 0 or less also leaves the default.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            grid.Children.Add(view);
        }

        /// <summary>
        /// Looks in the page's own resources first, so a key defined there shadows the
        /// application's. Returns null when neither dictionary has the key or Application.Current
        /// is null.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }

            return null;
        }
    }
}
