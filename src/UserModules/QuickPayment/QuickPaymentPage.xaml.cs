/*
 * Builds in code the row layout for a payment-history list on the quick payment page. Each row is
 * a ViewCell holding two framed sections: a summary with the order id, a download icon and an
 * expand arrow, and a details section with the module, status, date and total. Tap gestures take
 * their commands from the binding context of elements the page finds by name and pass the row's
 * item as the parameter. Styles and colours are looked up in the page's resources first, then in
 * the application's.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.QuickPayment;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.QuickPayment {
    
    
    public partial class QuickPaymentPage : ContentPageBase<QuickPaymentForm> {

        private QuickPaymentPage quickpayment;
        private ListView beamHistoryListview;

        public QuickPaymentPage() {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the page so each built cell can resolve named elements and resources from it.
        /// </summary>
        private sealed class PaymentHistoryTemplate {

            private readonly QuickPaymentPage page;

            internal PaymentHistoryTemplate(QuickPaymentPage page) {
                this.page = page;
            }
            
            /// <summary>
            /// Called once per cell to be created; the object return type fits a Func&lt;object&gt;
            /// factory such as the one DataTemplate's constructor takes.
            /// </summary>
            internal object LoadDataTemplate() {
                var rootLayout = new StackLayout {
                    Padding = new Thickness(10D, 5D, 10D, 5D)
                };
                // Both the root and the summary frame bind to PickUpDataAvailable, so a false
                // value hides the whole row, details included.
                rootLayout.SetBinding(VisualElement.IsVisibleProperty, "PickUpDataAvailable");

                var summaryFrame = new Frame {
                    CornerRadius = 5F,
                    HasShadow = false,
                    BorderColor = (Color)FindResource("BorderColor"),
                    Padding = new Thickness(6D),
                    IsClippedToBounds = true
                };
                summaryFrame.SetBinding(VisualElement.IsVisibleProperty, "PickUpDataAvailable");
                // The summary frame, the arrow layout and the arrow image all bind to the same
                // ExpandCollapseClickCommand, so a tap on any of them triggers it with this row's
                // item.
                summaryFrame.GestureRecognizers.Add(CreateTapGesture("quickpayment", "BindingContext.ExpandCollapseClickCommand"));

                var summaryLayout = new StackLayout {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(10D, 5D, 10D, 5D)
                };

                var summaryRow = new StackLayout {
                    Orientation = StackOrientation.Horizontal
                };

                var orderIdLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = FindResource("OnlinePaymentBoldLabels") as Style
                };
                orderIdLabel.SetBinding(Label.TextProperty, "OrderId");
                summaryRow.Children.Add(orderIdLabel);

                var downloadImage = new CachedImage {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 25D,
                    HeightRequest = 25D,
                    Aspect = Aspect.AspectFit,
                    DownsampleToViewSize = true,
                    Source = ImageSource.FromFile("download.png")
                };
                downloadImage.SetBinding(VisualElement.IsVisibleProperty, "DownloadIconVisibility");
                // Unlike the expand taps, this command is read from the list view's binding
                // context rather than the page's.
                downloadImage.GestureRecognizers.Add(CreateTapGesture("beamHistoryListview", "BindingContext.DownloadCommand"));
                summaryRow.Children.Add(downloadImage);

                var arrowLayout = new StackLayout {
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                arrowLayout.GestureRecognizers.Add(CreateTapGesture("quickpayment", "BindingContext.ExpandCollapseClickCommand"));

                var arrowImage = new CachedImage {
                    Margin = new Thickness(10D, 0D, 0D, 0D),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 0.8D,
                    IsVisible = true
                };
                // The item supplies the arrow image, so its icon can change as the item changes.
                arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");
                arrowImage.GestureRecognizers.Add(CreateTapGesture("quickpayment", "BindingContext.ExpandCollapseClickCommand"));
                arrowLayout.Children.Add(arrowImage);

                summaryRow.Children.Add(arrowLayout);
                summaryLayout.Children.Add(summaryRow);
                summaryFrame.Content = summaryLayout;
                rootLayout.Children.Add(summaryFrame);

                var detailsFrame = new Frame {
                    CornerRadius = 5F,
                    HasShadow = false,
                    BorderColor = (Color)FindResource("BorderColor"),
                    Padding = new Thickness(6D)
                };
                // Bound to its own flag rather than to PickUpDataAvailable, so the details can be
                // shown or hidden while the summary stays visible.
                detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

                var detailsLayout = new StackLayout {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(10D, 5D, 10D, 5D)
                };

                var moduleRow = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0D
                };

                // A span inside a FormattedString carries the bold style and the bound module
                // text.
                var moduleSpan = new Span {
                    Style = FindResource("OnlinePaymentBoldLabels") as Style
                };
                moduleSpan.SetBinding(Span.TextProperty, "PaymentModule");
                var moduleText = new FormattedString();
                moduleText.Spans.Add(moduleSpan);
                var moduleLabel = new Label {
                    FormattedText = moduleText
                };
                moduleRow.Children.Add(moduleLabel);

                var statusLabel = new Label {
                    Style = FindResource("DescriptionLabelStyle") as Style,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                statusLabel.SetBinding(Label.TextProperty, "PaymentStatus");
                moduleRow.Children.Add(statusLabel);

                detailsLayout.Children.Add(moduleRow);

                var dateLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = FindResource("DescriptionLabelStyle") as Style,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0D, 5D, 0D, 0D)
                };
                dateLabel.SetBinding(Label.TextProperty, "FormattedTransactionDate");
                detailsLayout.Children.Add(dateLabel);

                var totalLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0D, 5D, 0D, 0D)
                };

                var totalText = new FormattedString();
                // The total is assembled from fixed and bound spans: with currency "USD" and
                // amount "12.50" it reads "Total  (USD) : 12.50", with two spaces after "Total".
                totalText.Spans.Add(new Span {
                    Text = "Total ",
                    Style = FindResource("DescriptionLabelStyle") as Style
                });
                totalText.Spans.Add(new Span { Text = " " });
                totalText.Spans.Add(new Span { Text = "(" });

                var currencySpan = new Span();
                // The currency comes from AppSettings.Current, not from the row item, so every row
                // shows the same code.
                currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
                totalText.Spans.Add(currencySpan);

                totalText.Spans.Add(new Span { Text = ") : " });

                var amountSpan = new Span {
                    Style = FindResource("OnlinePaymentBoldLabels") as Style
                };
                amountSpan.SetBinding(Span.TextProperty, "Amount");
                totalText.Spans.Add(amountSpan);

                totalLabel.FormattedText = totalText;
                detailsLayout.Children.Add(totalLabel);

                detailsFrame.Content = detailsLayout;
                rootLayout.Children.Add(detailsFrame);

                // The ViewCell wraps the root layout so a ListView can use it as a cell.
                return new ViewCell {
                    View = rootLayout
                };
            }

            /// <summary>
            /// Because the binding source is the named element, a path such as
            /// "BindingContext.DownloadCommand" reads the command from that element's view model;
            /// the name is resolved once, when the cell is built.
            /// </summary>
            private TapGestureRecognizer CreateTapGesture(string sourceName, string commandPath) {
                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: page.FindByName(sourceName)));
                // A "." path with no source binds to the gesture's own inherited binding context,
                // which is the row item, so the command receives the tapped item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                return tapGesture;
            }

            /// <summary>
            /// Searches the page's resources first, then the application's, and returns null if
            /// neither has the key; the callers that use "as Style" accept that null.
            /// </summary>
            private object FindResource(string key) {
                if (page.Resources.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }
        }
    }
}
