/*
 * Builds, in code, the list-row cell for one message: a ViewCell holding a bordered Frame whose
 * four-row, two-column Grid shows the sender line with status icon and count, attachment and
 * circular icons, a subject, an HTML brief and a sent date. Nearly every visible value comes from
 * a binding to a property of the row's binding context. Styles, colors and converters are fetched
 * by key through FindResource, which walks parentValues and then the application's resources. Tap
 * commands are bound against the object that FindReference finds under the name
 * "communicationPage". parentValues must be set before LoadDataTemplate runs, because both lookups
 * iterate it, and a missing key or name throws KeyNotFoundException.
 */
namespace pelriTia.MobileApp.Views
{
    using FFImageLoading.Forms;
    using LabelHtml.Forms.Plugin.Abstractions;
    using System.Collections.Generic;
    using Xamarin.Forms;

    public partial class CommunicationPage
    {
        private sealed partial class MessageTemplateLoader
        {
            /// <summary>
            /// Searched from first to last by both FindResource and FindReference, and the first
            /// match wins, so the order of this array decides which definition applies when a key
            /// exists at several levels.
            /// </summary>
            internal object[] parentValues;
            internal object root;

            /// <summary>
            /// Returns a fresh ViewCell tree on every call, so no controls are shared between rows.
            /// All resources are resolved while the tree is being built, so a missing style or
            /// converter key throws here rather than later when bindings update.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();

                // The 10-unit bottom margin on this outer layout is what separates one message
                // card from the next.
                var stackLayout = new StackLayout
                {
                    Margin = new Thickness(0.0, 0.0, 0.0, 10.0),
                    Padding = new Thickness(2.0, 2.0, 2.0, 2.0)
                };

                // The resource is cast straight to Color, so a "BorderColor" entry of any other
                // type throws InvalidCastException. IsClippedToBounds keeps the grid's background
                // inside the rounded corners.
                var frame = new Frame
                {
                    BorderColor = (Color)FindResource("BorderColor"),
                    CornerRadius = 5f,
                    HasShadow = false,
                    IsClippedToBounds = true,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5.0, 1.0, 10.0, 5.0)
                };
                // The frame and the grid (below) bind to the same MessageBackgroundColor, so the
                // frame's padding strip and the grid area always show one color.
                frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MessageBackgroundColor"));

                // Row 0 is fixed at 30 units for the sender line and icons, and rows 1 to 3 size
                // to their content. The star columns split the remaining width 3:1; for example,
                // 300 units of width gives 225 to the sender side and 75 to the icons.
                var grid = new Grid
                {
                    Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                    Padding = new Thickness(0.0),
                    RowSpacing = 0.0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("0.75*") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("0.25*") }
                    },
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MessageBackgroundColor"));

                var senderLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0.0,
                    Padding = new Thickness(0.0),
                    Margin = new Thickness(5.0, 0.0, 0.0, 0.0),
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Column 0 is the wide 0.75* column, which holds the status icon, sender name and
                // count side by side.
                Grid.SetRow(senderLayout, 0);
                Grid.SetColumn(senderLayout, 0);

                var sentStatusImage = new CachedImage
                {
                    Margin = new Thickness(0.0, 0.0, 2.0, 0.0)
                };
                // The icon image is chosen from IsPending through the converter, while
                // IsSentMessageIconVisible alone decides whether it shows at all.
                sentStatusImage.SetBinding(CachedImage.SourceProperty, new Binding("IsPending", converter: (IValueConverter)FindResource("SentMessageStatusToIconConverter")));
                sentStatusImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSentMessageIconVisible"));
                senderLayout.Children.Add(sentStatusImage);

                var senderNameLabel = new Label
                {
                    Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                    Style = (Style)FindResource("TitleLabelStyle"),
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                };
                // The count label below uses the same IsRead binding and converter, so the name
                // and its count always share one font weight.
                senderNameLabel.SetBinding(Label.FontAttributesProperty, new Binding("IsRead", converter: (IValueConverter)FindResource("TitleFontWeightConverter")));
                senderNameLabel.SetBinding(Label.TextProperty, new Binding("SenderName", converter: (IValueConverter)FindResource("TruncateSenderNameConverter")));
                senderLayout.Children.Add(senderNameLabel);

                var messagesCountLabel = new Label
                {
                    Style = (Style)FindResource("TitleLabelStyle"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                };
                messagesCountLabel.SetBinding(Label.FontAttributesProperty, new Binding("IsRead", converter: (IValueConverter)FindResource("TitleFontWeightConverter")));
                // The format string includes a leading space, and the parent layout has zero
                // spacing; for example, MessagesCount 3 renders as " (3)" directly after the name.
                messagesCountLabel.SetBinding(Label.TextProperty, new Binding("MessagesCount", stringFormat: " ({0})"));
                // Visibility is derived from MessagesCount by the same converter the attachment
                // icon and count use.
                messagesCountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MessagesCount", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));
                senderLayout.Children.Add(messagesCountLabel);

                var iconsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0.0,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                // The icons occupy the narrow 0.25* column of row 0, pushed to its end.
                Grid.SetRow(iconsLayout, 0);
                Grid.SetColumn(iconsLayout, 1);

                var attachmentLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0.0,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                // A fixed 15 by 15 icon loaded from a packaged file; only its visibility is bound.
                var attachmentImage = new CachedImage
                {
                    Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("attachment_icon1.png"),
                    HeightRequest = 15.0,
                    WidthRequest = 15.0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(0.0)
                };
                attachmentImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));

                var attachmentTap = new TapGestureRecognizer();
                // The source is the named page rather than the cell, so the path starts at the
                // page's BindingContext to reach the command, while the bindings elsewhere in this
                // cell resolve against the row's own context.
                attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: FindReference("communicationPage")));
                // The path "." passes the row's whole binding context to the command as its
                // parameter.
                attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                attachmentImage.GestureRecognizers.Add(attachmentTap);
                attachmentLayout.Children.Add(attachmentImage);

                var attachmentCountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    Style = (Style)FindResource("AttachmentTextStyle"),
                    Margin = new Thickness(0.0),
                    FontSize = 15.0
                };
                // Unlike the sender count, this format has no leading space; for example,
                // AttachmentCount 2 shows "(2)".
                attachmentCountLabel.SetBinding(Label.TextProperty, new Binding("AttachmentCount", stringFormat: "({0})"));
                attachmentCountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));
                attachmentLayout.Children.Add(attachmentCountLabel);
                iconsLayout.Children.Add(attachmentLayout);

                // The 40 by 40 box is larger than its 25 by 25 image, so the tappable area extends
                // beyond the visible icon.
                var circularIconLayout = new StackLayout
                {
                    HeightRequest = 40.0,
                    WidthRequest = 40.0
                };

                // The recognizer sits on the layout rather than on the image, so taps anywhere in
                // the 40 by 40 box fire the command with the row's context.
                var circularIconTap = new TapGestureRecognizer();
                circularIconTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CircularIconClickCommand", source: FindReference("communicationPage")));
                circularIconTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                circularIconLayout.GestureRecognizers.Add(circularIconTap);

                var circularImage = new CachedImage
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HeightRequest = 25.0,
                    WidthRequest = 25.0,
                    Margin = new Thickness(0.0)
                };
                circularImage.SetBinding(CachedImage.SourceProperty, new Binding("CircularImageSource"));
                circularIconLayout.Children.Add(circularImage);
                iconsLayout.Children.Add(circularIconLayout);

                // The subject spans both columns, is bold, and is cut off with an ellipsis after
                // two lines.
                var subjectLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(5.0, 0.0, 0.0, 0.0),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 2,
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    Style = (Style)FindResource("DescriptionLabelStyle"),
                    FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold")
                };
                // Visibility comes from MessageSubject through the converter keyed
                // "VisiblityConverter" (spelled that way in the resources).
                subjectLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MessageSubject", converter: (IValueConverter)FindResource("VisiblityConverter")));
                subjectLabel.SetBinding(Label.TextProperty, new Binding("MessageSubject"));
                Grid.SetRow(subjectLabel, 1);
                Grid.SetColumn(subjectLabel, 0);
                Grid.SetColumnSpan(subjectLabel, 2);

                // Only on Android does the brief get the 5-unit left inset that the other text
                // rows use; on other platforms its margin is zero.
                var briefLabel = new HtmlLabel
                {
                    Style = (Style)FindResource("DescriptionLabelStyle"),
                    Margin = Device.RuntimePlatform == Device.Android
                        ? new Thickness(5.0, 0.0, 0.0, 0.0)
                        : new Thickness(0.0, 0.0, 0.0, 0.0)
                };
                // The binding targets Label.TextProperty, the same property the plain labels in
                // this cell bind to.
                briefLabel.SetBinding(Label.TextProperty, new Binding("MessageBrief"));
                // The size is set as a local value after the style is assigned: 15 on iOS, and the
                // platform's default named size elsewhere.
                briefLabel.FontSize = Device.RuntimePlatform == Device.iOS
                    ? 15.0
                    : Device.GetNamedSize(NamedSize.Default, briefLabel);
                Grid.SetRow(briefLabel, 2);
                Grid.SetColumn(briefLabel, 0);
                Grid.SetColumnSpan(briefLabel, 2);

                var dateLabel = new Label
                {
                    Style = (Style)FindResource("DateLabelStyle"),
                    Margin = new Thickness(5.0, 0.0, 10.0, 2.0),
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                };
                // Text comes from the already formatted SentDateFormatted value, passed through
                // TodaysDateTimeConverter.
                dateLabel.SetBinding(Label.TextProperty, new Binding("SentDateFormatted", converter: (IValueConverter)FindResource("TodaysDateTimeConverter")));
                Grid.SetRow(dateLabel, 3);
                Grid.SetColumn(dateLabel, 0);
                Grid.SetColumnSpan(dateLabel, 2);

                // Each child's row and column were set before it is added here. senderLayout and
                // iconsLayout both sit in row 0 but in different columns, so they never overlap.
                grid.Children.Add(senderLayout);
                grid.Children.Add(iconsLayout);
                grid.Children.Add(subjectLabel);
                grid.Children.Add(briefLabel);
                grid.Children.Add(dateLabel);

                // Nesting is grid inside frame inside the outer stack, which becomes the cell's
                // view.
                frame.Content = grid;
                stackLayout.Children.Add(frame);
                viewCell.View = stackLayout;
                return viewCell;
            }

            /// <summary>
            /// For each parent in order, checks a VisualElement's own Resources and then a bare
            /// ResourceDictionary, and returns the first hit. If none match, it falls back to
            /// Application.Current.Resources and otherwise throws. For example, a key defined on
            /// both the page and the application resolves to the page's value, provided the page
            /// appears in parentValues.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // The null check skips elements whose Resources dictionary has not been
                    // created.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                    if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
                        return dictionaryValue;
                }

                // Null checks on Application.Current and its Resources let the lookup fall through
                // to the exception instead of failing with a null reference.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Only BindableObject parents are consulted. Each one's name scope is searched for the
            /// name, and the first non-null match is returned.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // GetNameScope returns null for an object with no scope attached, and the
                        // null-conditional call then skips that parent.
                        var scope = Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                        var found = scope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }

                // Reached only when no parent's scope holds the name, so a renamed or missing
                // "communicationPage" fails here while the template is being built.
                throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
            }
        }
    }
}
