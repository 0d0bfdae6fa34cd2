/*
 * Builds the item template for a list of medical incidents: each item becomes a white, rounded
 * frame around a two-column grid of labels bound to the item's group name, treatment details,
 * type, date, actions and comments. CreateMedicalIncidentTemplate lays out the cell,
 * CreateFormattedText pairs a fixed caption span with a value span, and CreateBoundSpan makes the
 * bound value span. FindTemplateResource resolves the styles, converters and border color, looking
 * in page resources before application resources. No binding here sets a source, so every path
 * resolves against the binding context the cell receives.
 */
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Medical
{
    public partial class MedicalPage : ContentPageBase<MedicalForm>
    {
        private DataTemplate CreateMedicalIncidentTemplate()
        {
            // The factory lambda runs each time a cell is created, so every cell gets its own
            // grid, labels and spans.
            return new DataTemplate(() =>
            {
                // Five auto-height rows and two equal star columns: row 0 group title, 1
                // treatment, 2 type on the left and date on the right, 3 actions, 4 comment or its
                // placeholder.
                var grid = new Grid
                {
                    RowSpacing = 5d,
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

                // The explicit font size and bold are local values, so they take precedence over
                // any matching setters in TitleLabelStyle.
                var groupLabel = new Label();
                Grid.SetRow(groupLabel, 0);
                Grid.SetColumnSpan(groupLabel, 2);
                groupLabel.SetBinding(Label.TextProperty, new Binding("MedicalIncidentGroupName"));
                groupLabel.Style = FindTemplateResource("TitleLabelStyle") as Style;
                Grid.SetColumn(groupLabel, 0);
                groupLabel.FontSize = 18d;
                groupLabel.FontAttributes = FontAttributes.Bold;
                grid.Children.Add(groupLabel);

                var treatmentLabel = new Label();
                Grid.SetRow(treatmentLabel, 1);
                Grid.SetColumnSpan(treatmentLabel, 2);
                Grid.SetColumn(treatmentLabel, 0);
                treatmentLabel.FormattedText = CreateFormattedText("Treatment : ", CreateBoundSpan("IncidentDetails"));
                grid.Children.Add(treatmentLabel);

                var typeLabel = new Label();
                Grid.SetRow(typeLabel, 2);
                Grid.SetColumn(typeLabel, 0);
                typeLabel.FormattedText = CreateFormattedText("Type : ", CreateBoundSpan("MedicalIncidentTypeName"));
                grid.Children.Add(typeLabel);

                // Shares row 2 with typeLabel but sits in column 1, so type and date each get half
                // the width.
                var dateLabel = new Label();
                Grid.SetRow(dateLabel, 2);
                dateLabel.Style = FindTemplateResource("TitleLabelStyle") as Style;
                Grid.SetColumn(dateLabel, 1);
                dateLabel.FormattedText = CreateFormattedText("Date : ", CreateBoundSpan("IncidentDate"));
                grid.Children.Add(dateLabel);

                var actionLabel = new Label();
                Grid.SetRow(actionLabel, 3);
                Grid.SetColumnSpan(actionLabel, 2);
                actionLabel.Style = FindTemplateResource("TitleLabelStyle") as Style;
                Grid.SetColumn(actionLabel, 0);
                actionLabel.FormattedText = CreateFormattedText("Action(s) Taken : ", CreateBoundSpan("PrimaryActionTitle"));
                grid.Children.Add(actionLabel);

                // commentLabel and noCommentLabel occupy the same cell; both bind IsVisible to
                // IncidentComments, through VisibilityConverter and ReverseVisiblityConverter
                // respectively, and the converters' results decide which one shows.
                var commentLabel = new Label();
                Grid.SetRow(commentLabel, 4);
                Grid.SetColumnSpan(commentLabel, 2);
                commentLabel.Style = FindTemplateResource("TitleLabelStyle") as Style;
                commentLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IncidentComments", converter: FindTemplateResource("VisibilityConverter") as IValueConverter));
                Grid.SetColumn(commentLabel, 0);
                commentLabel.FormattedText = CreateFormattedText("Comment : ", CreateBoundSpan("IncidentComments"));
                grid.Children.Add(commentLabel);

                var noCommentLabel = new Label();
                Grid.SetRow(noCommentLabel, 4);
                Grid.SetColumnSpan(noCommentLabel, 2);
                noCommentLabel.Style = FindTemplateResource("TitleLabelStyle") as Style;
                noCommentLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IncidentComments", converter: FindTemplateResource("ReverseVisiblityConverter") as IValueConverter));
                Grid.SetColumn(noCommentLabel, 0);
                // The placeholder value is fixed text rather than a binding, styled like the bound
                // values so it lines up with them visually.
                var noCommentSpan = new Span
                {
                    Text = "No comments available",
                    Style = FindTemplateResource("DescriptionLabelStyle") as Style
                };
                noCommentLabel.FormattedText = CreateFormattedText("Comment : ", noCommentSpan);
                grid.Children.Add(noCommentLabel);

                var frame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Padding = new Thickness(10d),
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    Margin = new Thickness(10d, 5d, 10d, 0d)
                };
                // Set through SetValue because the lookup returns object, not Color.
                frame.SetValue(Frame.BorderColorProperty, FindTemplateResource("BorderColor"));
                frame.Content = grid;

                // The frame is wrapped in a StackLayout that becomes the cell's view; the frame's
                // margin spaces it from the cell edges.
                var stack = new StackLayout();
                stack.Children.Add(frame);

                return new ViewCell { View = stack };
            });
        }

        /// <summary>
        /// Produces caption then value, for example "Type : " followed by the span bound to
        /// MedicalIncidentTypeName; the caption always uses TitleLabelStyle while the value keeps
        /// whatever style its span already has.
        /// </summary>
        private FormattedString CreateFormattedText(string title, Span valueSpan)
        {
            var formattedText = new FormattedString();
            formattedText.Spans.Add(new Span
            {
                Text = title,
                Style = FindTemplateResource("TitleLabelStyle") as Style
            });
            formattedText.Spans.Add(valueSpan);
            return formattedText;
        }

        /// <summary>
        /// The path is relative to the binding context the span gets through its label, so the same
        /// helper serves every field in the template.
        /// </summary>
        private Span CreateBoundSpan(string path)
        {
            var span = new Span();
            span.SetBinding(Span.TextProperty, new Binding(path));
            span.Style = FindTemplateResource("DescriptionLabelStyle") as Style;
            return span;
        }

        /// <summary>
        /// Returns null when neither dictionary has the key; callers cast with as, so a missing
        /// style or converter simply leaves that property unset.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Application.Current can be null, so the conditional access guards the fallback
            // lookup.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
