/*
 * Builds, in code, the list cell for one history statement: a tappable header frame with the
 * receipt date and an arrow image, stacked above a details frame with description, debit amount,
 * payment method and a "Details" link. Styles, colors and a value converter come from
 * LookupResource, which checks the page's own resources before the application's. Most elements
 * bind to the cell's binding context (the statement item). The Details link color binds to
 * AppSettings.Current instead, and the details tap command reaches the page's BindingContext.
 * Header taps go to the HistoryTapGestureRecognizer_Tapped handler, while the details frame is
 * shown according to DetailsVisibility.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp;
using pelriTia.MobileApp.Forms;
using FFImageLoading.Forms;

namespace pelriTia.MobileApp.Views
{
    [XamlFilePath("Views/UserModules/FinancialStatus/FinancialStatusPage.xaml")]
    public partial class FinancialStatusPage: ContentPageBase<FinancialStatusForm>
    {
        /// <summary>
        /// Page-level resources win over application-level ones with the same key; if neither has
        /// the key, the ResourceDictionary indexer throws KeyNotFoundException, and callers' casts
        /// throw if the stored value has another type.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private ViewCell CreateHistoryStatementCell()
        {
            var receiptDateLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = (Style)LookupResource("TitleLabelStyle")
            };
            // The bound FormattedReceiptDate value is inserted at {0}, so the label reads "Receipt
            // Date: " followed by that value.
            receiptDateLabel.SetBinding(Label.TextProperty, new Binding("FormattedReceiptDate", stringFormat: "Receipt Date: {0}"));
            Grid.SetRow(receiptDateLabel, 0);
            Grid.SetColumn(receiptDateLabel, 0);

            var arrowImage = new CachedImage
            {
                Margin = new Thickness(10, 0, 0, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Scale = 1.5
            };
            // The arrow's source comes from the item's ArrowImageSource, so the item decides which
            // arrow to show.
            arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
            Grid.SetRow(arrowImage, 0);
            Grid.SetColumn(arrowImage, 1);

            // The star widths split the header so the date label gets 70% of the width and the
            // arrow 30%.
            var headerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                }
            };
            headerGrid.Children.Add(receiptDateLabel);
            headerGrid.Children.Add(arrowImage);

            var headerFrame = new Frame
            {
                CornerRadius = 5f,
                HasShadow = false,
                Padding = new Thickness(10),
                BorderColor = (Color)LookupResource("BorderColor"),
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                Content = headerGrid
            };
            // Header taps raise an event handler rather than a command, so the tap is handled in
            // page code with the header frame as sender.
            var headerTap = new TapGestureRecognizer();
            headerTap.Tapped += HistoryTapGestureRecognizer_Tapped;
            headerFrame.GestureRecognizers.Add(headerTap);

            var descriptionLabel = new Label
            {
                Style = (Style)LookupResource("DescriptionLabelStyle")
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 0);

            var debitAmountLabel = new Label
            {
                Style = (Style)LookupResource("DescriptionLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            debitAmountLabel.SetBinding(Label.TextProperty, new Binding("DebitAmount"));
            Grid.SetRow(debitAmountLabel, 0);
            Grid.SetColumn(debitAmountLabel, 1);
            // Spanning both rows lets the debit amount center vertically beside the description
            // and the payment stack.
            Grid.SetRowSpan(debitAmountLabel, 2);

            var paymentMethodLabel = new Label
            {
                Style = (Style)LookupResource("DescriptionLabelStyle"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            paymentMethodLabel.SetBinding(Label.TextProperty, new Binding("PaymentMethod"));

            var detailsLabel = new Label
            {
                TextDecorations = TextDecorations.Underline,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Style = (Style)LookupResource("DescriptionLabelStyle"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Text = "Details",
                VerticalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            // The color follows the app theme from AppSettings.Current, not the statement item,
            // passing through ColorCodeConverter to become a Color.
            detailsLabel.SetBinding(Label.TextColorProperty, new Binding("Settings.ThemeColor", converter: (IValueConverter)LookupResource("ColorCodeConverter"), source: AppSettings.Current));

            var paymentStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            paymentStack.Children.Add(paymentMethodLabel);
            paymentStack.Children.Add(detailsLabel);
            Grid.SetRow(paymentStack, 1);
            // Column 2 sits at the far right, so the payment method and the "Details" link line up
            // with the end-aligned text.
            Grid.SetColumn(paymentStack, 2);

            // Columns split 60/20/20, so the description gets most of the width and the debit
            // amount and payment stack a fifth each.
            var detailsGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) }
                }
            };
            var detailsTap = new TapGestureRecognizer();
            // The cell's own binding context is the statement item, so the command is reached
            // through the page's BindingContext; the "." parameter passes the tapped item itself
            // to the command.
            detailsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HistoryStmtListTappedCommand", source: this));
            detailsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            detailsGrid.GestureRecognizers.Add(detailsTap);
            detailsGrid.Children.Add(descriptionLabel);
            detailsGrid.Children.Add(debitAmountLabel);
            detailsGrid.Children.Add(paymentStack);

            // The negative top margin pulls this frame 5 units up toward the header, narrowing the
            // gap the container StackLayout leaves between its children.
            var detailsFrame = new Frame
            {
                CornerRadius = 5f,
                HasShadow = false,
                Padding = new Thickness(10),
                Margin = new Thickness(0, -5, 0, 0),
                BorderColor = (Color)LookupResource("BorderColor"),
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                Content = detailsGrid
            };
            // Only this frame follows DetailsVisibility; the header stays visible so it can still
            // be tapped.
            detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

            var container = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5)
            };
            container.Children.Add(headerFrame);
            container.Children.Add(detailsFrame);

            // Each call builds a new, unshared view tree, so every cell gets its own labels,
            // frames and gesture recognizers.
            return new ViewCell { View = container };
        }
    }
}
