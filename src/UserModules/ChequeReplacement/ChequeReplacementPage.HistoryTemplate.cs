/*
 * Builds in code the list cell for one cheque history entry. A header frame holds a hidden
 * checkbox, the receipt number and an arrow image. Below it, a details frame holds the year,
 * status, due date, amount with currency, and remark. Almost every value binds to the cell's
 * binding context, while styles and the border colour come from FindResource, which searches
 * parentValues before the application resources. The page found by FindByName is the source for
 * the header's tap commands, and the details frame shows or hides through the bound
 * DetailsVisibility.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement
{
    public partial class ChequeReplacementPage
    {
        private sealed partial class PdcHistoryTemplateLoader
        {
            /// <summary>
            /// Scopes that FindByName searches, from _scope345 down to _scope0; a null scope is
            /// skipped rather than failing the lookup.
            /// </summary>
            internal NameScope _scope0, _scope6, _scope35, _scope304, _scope327, _scope345;
            /// <summary>
            /// Elements whose Resources are searched in array order before the application's
            /// resources; when null, only application resources are used.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Every lookup happens while this method runs, so the scope fields and parentValues
            /// must already be set when it is called; each call returns a new ViewCell tree.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Looked up once, and the same object is the binding source for all three tap
                // recognizers created below.
                var page = FindByName("chequeReplacementPage");

                // Starts hidden and gets no bindings in this method.
                var checkBox = new CheckBox
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 25,
                    IsVisible = false,
                    Scale = 0.8
                };

                // Each labelled field follows the same pattern: a caption span, one space span,
                // then a bound value span, so the caption and value can carry different styles in
                // one label.
                var receiptText = new FormattedString();
                receiptText.Spans.Add(CaptionSpan("Receipt :"));
                receiptText.Spans.Add(new Span { Text = " " });
                receiptText.Spans.Add(ValueSpan(new Binding("ReceiptNo")));
                var receiptLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    FormattedText = receiptText
                };

                var arrowImage = new CachedImage
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 0.8,
                    IsVisible = true
                };
                arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
                // The arrow image, the layout around it and the header frame each get their own
                // recognizer, and all three run the same command with the same parameter.
                arrowImage.GestureRecognizers.Add(CreateExpandCollapseTap(page));

                var arrowLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                arrowLayout.GestureRecognizers.Add(CreateExpandCollapseTap(page));
                arrowLayout.Children.Add(arrowImage);

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                headerLayout.Children.Add(checkBox);
                headerLayout.Children.Add(receiptLabel);
                headerLayout.Children.Add(arrowLayout);

                var headerFrame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    BorderColor = (Color)FindResource("BorderColor"),
                    Padding = new Thickness(6),
                    IsClippedToBounds = true,
                    Content = headerLayout
                };
                headerFrame.GestureRecognizers.Add(CreateExpandCollapseTap(page));

                var yearText = new FormattedString();
                yearText.Spans.Add(CaptionSpan("Year :"));
                yearText.Spans.Add(new Span { Text = " " });
                yearText.Spans.Add(ValueSpan(new Binding("FinancialYearTitle")));
                var yearLabel = new Label
                {
                    FormattedText = yearText
                };

                var statusLabel = new Label
                {
                    Style = FindResource("DescriptionLabelStyle") as Style,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                statusLabel.SetBinding(Label.TextProperty, new Binding("ChequeStatus"));

                var yearLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                yearLayout.Children.Add(yearLabel);
                yearLayout.Children.Add(statusLabel);

                var dueDateText = new FormattedString();
                dueDateText.Spans.Add(CaptionSpan("Due Date :"));
                dueDateText.Spans.Add(new Span { Text = " " });
                // The format gives a two-digit day, the month's abbreviated name and a four-digit
                // year, joined by hyphens; the month name follows the current culture.
                dueDateText.Spans.Add(ValueSpan(new Binding("DueDate", stringFormat: "{0:dd-MMM-yyyy}")));
                var dueDateLabel = new Label
                {
                    FormattedText = dueDateText
                };

                var dueDateLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Margin = new Thickness(0, 5, 0, 0)
                };
                dueDateLayout.Children.Add(dueDateLabel);

                var amountText = new FormattedString();
                amountText.Spans.Add(CaptionSpan("Amount :"));
                amountText.Spans.Add(new Span { Text = " " });
                amountText.Spans.Add(ValueSpan(new Binding("Amount")));
                amountText.Spans.Add(new Span { Text = " " });
                // The currency code binds to AppSettings.Current instead of the entry, so every
                // row shows the same code after its amount.
                amountText.Spans.Add(ValueSpan(new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current)));
                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0, 5, 0, 0),
                    FormattedText = amountText
                };

                var remarksText = new FormattedString();
                remarksText.Spans.Add(CaptionSpan("Remark :"));
                remarksText.Spans.Add(new Span { Text = " " });
                remarksText.Spans.Add(ValueSpan(new Binding("Remarks")));
                var remarksLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0, 5, 0, 0),
                    FormattedText = remarksText
                };

                var detailsLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(10, 5, 10, 5)
                };
                detailsLayout.Children.Add(yearLayout);
                detailsLayout.Children.Add(dueDateLayout);
                detailsLayout.Children.Add(amountLabel);
                detailsLayout.Children.Add(remarksLabel);

                var detailsFrame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    BorderColor = (Color)FindResource("BorderColor"),
                    Padding = new Thickness(6),
                    Content = detailsLayout
                };
                // Expanding or collapsing an entry only changes this binding; the header frame
                // stays visible.
                detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

                var rootLayout = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 5)
                };
                rootLayout.Children.Add(headerFrame);
                rootLayout.Children.Add(detailsFrame);

                return new ViewCell
                {
                    View = rootLayout
                };
            }

            /// <summary>
            /// Builds the fixed caption text, such as "Amount :", in the description style.
            /// </summary>
            private Span CaptionSpan(string text)
            {
                return new Span
                {
                    Text = text,
                    Style = FindResource("DescriptionLabelStyle") as Style
                };
            }

            /// <summary>
            /// Applies the title style and binds Text, so the value changes when the bound property
            /// of the entry changes.
            /// </summary>
            private Span ValueSpan(Binding binding)
            {
                var span = new Span
                {
                    Style = FindResource("TitleLabelStyle") as Style
                };
                span.SetBinding(Span.TextProperty, binding);
                return span;
            }

            /// <summary>
            /// Static because it uses only its argument; each call returns a new recognizer.
            /// </summary>
            private static TapGestureRecognizer CreateExpandCollapseTap(object source)
            {
                var tap = new TapGestureRecognizer();
                // The path goes through the source's BindingContext, so the command is taken from
                // whatever object the page is bound to, not from the entry.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HistoryExpandCollapseClickCommand", source: source));
                // The "." path binds the parameter to the recognizer's own binding context, which
                // is the entry the cell is showing, so the command learns which row was tapped.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                return tap;
            }

            private object FindByName(string name)
            {
                // Scopes are tried from the highest-numbered field down, and the first non-null
                // match is returned.
                foreach (INameScope scope in new INameScope[] { _scope345, _scope327, _scope304, _scope35, _scope6, _scope0 })
                {
                    var element = scope?.FindByName(name);
                    if (element != null)
                        return element;
                }
                // Null means no scope holds the name.
                return null;
            }

            private object FindResource(string key)
            {
                // Entries that are not VisualElements are skipped.
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        // The first parent element holding the key wins.
                        if (value is VisualElement provider && provider.Resources.TryGetValue(key, out var resource))
                            return resource;
                    }
                }
                // Used only when no parent element holds the key; the result is null if there is
                // no current application or its resources lack the key.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource;
                return null;
            }
        }
    }
}
