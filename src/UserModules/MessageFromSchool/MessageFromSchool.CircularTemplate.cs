/*
 * Builds, in code, the list cell for one circular, with a title, a brief of up to three lines, a
 * formatted date, and a bottom row holding tappable "Attachments (n)" and "Links (n)" labels.
 * LoadDataTemplate creates and binds each label, places them in a four-row, two-column grid, and
 * wraps the grid in a bordered frame inside a padded stack layout. Styles, converters and colors
 * come from FindResource, which checks the elements in parentValues before the application
 * resources. Tap commands bind through FindReference to the element named "MessagePage", and the
 * tapped item itself is passed as the command parameter.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool
{
    public partial class MessageFromSchool : ContentPage
    {
        private sealed partial class CircularTemplateLoader
        {
            /// <summary>
            /// Every call returns a new ViewCell whose bindings resolve against the item later set
            /// as its BindingContext.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var titleLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                titleLabel.SetBinding(Label.TextProperty, new Binding("CircularTitle"));
                // If the key is found nowhere, FindResource returns null and the style is set to
                // null.
                titleLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
                Grid.SetRow(titleLabel, 0);
                Grid.SetColumn(titleLabel, 0);
                // The title spans both columns so it can use the full width, and a long title is
                // cut with a trailing ellipsis after one line.
                Grid.SetColumnSpan(titleLabel, 2);
                titleLabel.FontAttributes = FontAttributes.Bold;
                titleLabel.FontFamily = "";

                var briefLabel = new Label
                {
                    MaxLines = 3,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                briefLabel.SetBinding(Label.TextProperty, new Binding("CircularBrief"));
                briefLabel.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));
                Grid.SetRow(briefLabel, 1);
                // The brief's visibility is whatever VisiblityConverter returns for the
                // CircularBrief value.
                briefLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("CircularBrief", converter: (IValueConverter)FindResource("VisiblityConverter")));
                Grid.SetColumn(briefLabel, 0);
                Grid.SetColumnSpan(briefLabel, 2);

                var dateLabel = new Label();
                dateLabel.SetBinding(Label.TextProperty, new Binding("FormattedCircularDate"));
                Grid.SetRow(dateLabel, 2);
                Grid.SetColumn(dateLabel, 0);
                Grid.SetColumnSpan(dateLabel, 2);
                dateLabel.SetValue(VisualElement.StyleProperty, FindResource("DateLabelStyle"));

                // This label shares row 3 with the links label: attachments sit in column 0 on the
                // left and links in column 1 on the right.
                var attachmentsLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
                Grid.SetRow(attachmentsLabel, 3);
                Grid.SetColumn(attachmentsLabel, 0);
                // The label shows only when intToBoolValueConverter turns AttachmentList.Count
                // into true.
                attachmentsLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("AttachmentList.Count", converter: (IValueConverter)FindResource("intToBoolValueConverter")));
                // For an item with three attachments, the span reads "Attachments (3)".
                var attachmentsSpan = CreateLinkSpan("AttachmentList.Count", "Attachments ({0})", "BindingContext.AttachmentClickCommand");
                var attachmentsText = new FormattedString();
                attachmentsText.Spans.Add(attachmentsSpan);
                attachmentsLabel.FormattedText = attachmentsText;
                // The same command binding goes on both the span and the label, so a tap on either
                // runs AttachmentClickCommand.
                attachmentsLabel.GestureRecognizers.Add(CreateTapGesture("BindingContext.AttachmentClickCommand"));

                var linksLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(linksLabel, 3);
                Grid.SetColumn(linksLabel, 1);
                linksLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("WebsiteLinksCount", converter: (IValueConverter)FindResource("intToBoolValueConverter")));
                // For an item with a WebsiteLinksCount of 2, the span reads "Links (2)".
                var linksSpan = CreateLinkSpan("WebsiteLinksCount", "Links ({0})", "BindingContext.LinksClickCommand");
                var linksText = new FormattedString();
                linksText.Spans.Add(linksSpan);
                linksLabel.FormattedText = linksText;
                linksLabel.GestureRecognizers.Add(CreateTapGesture("BindingContext.LinksClickCommand"));

                var grid = new Grid
                {
                    RowSpacing = 2d,
                    ColumnSpacing = 15d,
                    Margin = new Thickness(0, 5, 5, 0)
                };
                // All four rows size to their content.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The two star columns split the width left after the 15-unit column spacing 60 to
                // 40. A 315-wide grid, for example, gives 300 × 0.6 = 180 and 300 × 0.4 = 120.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
                grid.Children.Add(titleLabel);
                grid.Children.Add(briefLabel);
                grid.Children.Add(dateLabel);
                grid.Children.Add(attachmentsLabel);
                grid.Children.Add(linksLabel);

                var frame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Padding = new Thickness(10, 5, 10, 5)
                };
                frame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
                // Clipping keeps the grid's content inside the frame's rounded corners.
                frame.IsClippedToBounds = true;
                frame.BackgroundColor = Colors.White;
                frame.Content = grid;

                var layout = new StackLayout { Padding = new Thickness(5, 5, 5, 5) };
                layout.Children.Add(frame);

                return new ViewCell { View = layout };
            }

            /// <summary>
            /// Builds an underlined, small, light-gray span whose text is the value at countPath
            /// put through format's {0} placeholder. It also attaches a tap gesture for
            /// commandPath.
            /// </summary>
            private Span CreateLinkSpan(string countPath, string format, string commandPath)
            {
                var span = new Span();
                span.SetBinding(Span.TextProperty, new Binding(countPath, stringFormat: format));
                span.SetValue(Span.TextColorProperty, FindResource("LightGrayColor"));
                span.TextDecorations = TextDecorations.Underline;
                span.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));
                span.GestureRecognizers.Add(CreateTapGesture(commandPath));
                return span;
            }

            private TapGestureRecognizer CreateTapGesture(string commandPath)
            {
                var tapGesture = new TapGestureRecognizer();
                // The command path is resolved against the element named "MessagePage", so
                // "BindingContext.XxxCommand" reads the command from that page's binding context
                // and not from the list item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: FindReference("MessagePage")));
                // The path "." binds the parameter to the cell's own BindingContext, so the
                // command receives the tapped circular.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                return tapGesture;
            }

            /// <summary>
            /// Returns the value for key from the first element in parentValues whose Resources
            /// holds it. Failing that it tries the application's resources, and it returns null if
            /// neither has the key.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                            return resource;
                    }
                }
                // A match on a nearer element takes precedence over the application-wide value
                // with the same key.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource;
                return null;
            }

            /// <summary>
            /// Returns the first non-null result of FindByName across the elements in parentValues.
            /// It returns null when parentValues is null or no element holds the name.
            /// </summary>
            private object FindReference(string name)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is Element element)
                        {
                            var found = element.FindByName<object>(name);
                            if (found != null)
                                return found;
                        }
                    }
                }
                return null;
            }
        }
    }
}
