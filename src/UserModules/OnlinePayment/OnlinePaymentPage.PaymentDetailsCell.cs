/*
 * Builds in code the list cell that shows an invoice's payment details and lets the user choose
 * how much to pay. CreatePaymentDetailsCell stacks, top to bottom, a header, a list of invoice sub
 * details, a three-row payment-type grid (total, minimum, other amount), an error line, the
 * remaining due, a totals block and a Pay Now button. Plain-path bindings resolve against the
 * cell's binding context, while currency captions bind to AppSettings.Current. Taps, text changes
 * and the button reach commands on the page's own BindingContext and pass the cell's item as the
 * parameter. FindResource supplies styles and converters, checking page resources before
 * application resources.
 */
namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

using global::pelriTia.MobileApp.Behaviours;
using global::pelriTia.MobileApp.CustomRenderers;
using global::pelriTia.MobileApp.Forms;
using FFImageLoading.Forms;
using Xamarin.Forms;
using System;
using System.Dynamic;

public partial class OnlinePaymentPage
{
    /// <summary>
    /// Returns a fresh ViewCell on every call. Nothing here sets the cell's BindingContext, so
    /// every binding without an explicit source stays unresolved until one is assigned to the cell.
    /// </summary>
    private ViewCell CreatePaymentDetailsCell()
    {
        var cell = new ViewCell();

        var outerGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 10),
            Padding = new Thickness(0, 0, 0, 30),
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        // Hides the whole cell content when the item's IsFrameVisible is false; the single Auto
        // row sizes to the stacked content.
        outerGrid.SetBinding(VisualElement.IsVisibleProperty, "IsFrameVisible");
        outerGrid.RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = GridLength.Auto } };

        var contentLayout = new StackLayout { Spacing = 0 };

        // Header
        var headerFrame = new Frame { HasShadow = false };
        headerFrame.SetBinding(VisualElement.IsVisibleProperty, "IsHeaderTextVisible");
        // Looked up through FindResource, so the page's own BorderColor wins over an
        // application-level one; if neither has the key, null is set.
        headerFrame.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
        headerFrame.BorderColor = Color.Transparent;
        headerFrame.Margin = new Thickness(5);

        var headerLabel = new Label
        {
            FontSize = 18,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0, 0, 0, 0)
        };
        headerLabel.SetBinding(Label.TextProperty, "HeaderText");
        headerFrame.Content = headerLabel;
        contentLayout.Children.Add(headerFrame);

        // Invoice sub details
        var subDetailsFrame = new Frame { HasShadow = false };
        var subDetailsLayout = new StackLayout();
        // BindableLayout creates one child per element of the item's sub-details collection, each
        // built from the template set on the next line.
        subDetailsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "BindableInvoiceSubDetailsList");
        subDetailsLayout.Orientation = StackOrientation.Vertical;
        // Each sub-detail item gets a row built by CreateCostCategoryGroupTemplate.
        BindableLayout.SetItemTemplate(subDetailsLayout, CreateCostCategoryGroupTemplate());
        subDetailsFrame.Content = subDetailsLayout;
        contentLayout.Children.Add(subDetailsFrame);

        var selectTypeLabel = new Label
        {
            Text = "Please select the payment type :",
            FontAttributes = FontAttributes.Bold,
            FontSize = 18,
            Margin = new Thickness(10, 0, 0, 0),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        // The label and the payment-type grid bind to the same flag, so the prompt and the choices
        // appear and disappear together.
        selectTypeLabel.SetBinding(VisualElement.IsVisibleProperty, "IsPaymentTypeSelectionVisible");
        contentLayout.Children.Add(selectTypeLabel);

        // Payment type selection
        var paymentTypeGrid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                new ColumnDefinition { Width = GridLength.Auto } },
            VerticalOptions = LayoutOptions.StartAndExpand,
            BackgroundColor = Color.White,
            Margin = new Thickness(0, 0, 0, 0)
        };
        // Column 0 holds the radio images, column 1 the captions (0.2 star width), and column 2
        // the amounts or the entry; rows 0, 1 and 2 are total, minimum and other amount.
        paymentTypeGrid.SetBinding(VisualElement.IsVisibleProperty, "IsPaymentTypeSelectionVisible");

        // Scale 0.4 shrinks the rendered image. The source is bound, so the view model shows a row
        // as selected by swapping the image it exposes.
        var totalAmountImage = new CachedImage { Scale = 0.4 };
        totalAmountImage.SetBinding(CachedImage.SourceProperty, "TotalAmountRadioButtonImage");
        Grid.SetRow(totalAmountImage, 0);
        Grid.SetColumn(totalAmountImage, 0);
        // The image and the caption in a row both get a tap that fires the same command, so
        // tapping either one selects that row's option.
        AddTapCommand(totalAmountImage, "TotalAmountRadioButtonCommand");
        paymentTypeGrid.Children.Add(totalAmountImage);

        var minimumAmountImage = new CachedImage { Scale = 0.4 };
        minimumAmountImage.SetBinding(CachedImage.SourceProperty, "MinimumAmountRadioButtonImage");
        Grid.SetRow(minimumAmountImage, 1);
        Grid.SetColumn(minimumAmountImage, 0);
        // The minimum row's image, caption layout and value layout all bind to
        // IsMinimumAmountOptionVisible, so the whole row hides together.
        minimumAmountImage.SetBinding(VisualElement.IsVisibleProperty, "IsMinimumAmountOptionVisible");
        AddTapCommand(minimumAmountImage, "MinimumAmountRadioButtonCommand");
        paymentTypeGrid.Children.Add(minimumAmountImage);

        var otherAmountImage = new CachedImage { Scale = 0.4 };
        otherAmountImage.SetBinding(CachedImage.SourceProperty, "OtherAmountRadioButtonImage");
        Grid.SetRow(otherAmountImage, 2);
        Grid.SetColumn(otherAmountImage, 0);
        AddTapCommand(otherAmountImage, "OtherAmountRadioButtonCommand");
        paymentTypeGrid.Children.Add(otherAmountImage);

        var totalAmountCaption = new Label
        {
            Margin = new Thickness(-5, 0, 0, 0),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center
        };
        // The explicit source makes this binding read AppSettings.Current instead of the item;
        // with a currency code of EUR the caption reads "Total Amount (EUR):".
        totalAmountCaption.SetBinding(Label.TextProperty, new Binding("OnlinePaymentCurrencyCode", stringFormat: "Total Amount ({0}):", source: AppSettings.Current));
        Grid.SetRow(totalAmountCaption, 0);
        Grid.SetColumn(totalAmountCaption, 1);
        AddTapCommand(totalAmountCaption, "TotalAmountRadioButtonCommand");
        paymentTypeGrid.Children.Add(totalAmountCaption);

        // Holds two alternative minimum captions stacked vertically: a percentage caption with no
        // visibility binding of its own, and a fixed-amount caption shown only when
        // IsMinimumFixedAmountVisible is true.
        var minimumCaptionLayout = new StackLayout { Margin = new Thickness(-5, 0, 0, 0) };
        minimumCaptionLayout.SetBinding(VisualElement.IsVisibleProperty, "IsMinimumAmountOptionVisible");
        Grid.SetRow(minimumCaptionLayout, 1);
        Grid.SetColumn(minimumCaptionLayout, 1);

        var minimumPercentageCaption = new Label
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center
        };
        var minimumPercentageText = new FormattedString();
        var percentageSpan = new Span();
        // With MinimumAmountPercentage 25 and currency EUR, this span and the next one render
        // "Minimum(25% of total) Amount(EUR):".
        percentageSpan.SetBinding(Span.TextProperty, new Binding("MinimumAmountPercentage", stringFormat: "Minimum({0}% of total) Amount"));
        minimumPercentageText.Spans.Add(percentageSpan);
        minimumPercentageText.Spans.Add(CreateCurrencySpan("({0}):"));
        minimumPercentageCaption.FormattedText = minimumPercentageText;
        // The tap is attached to each caption label rather than to the StackLayout around them, so
        // both captions select the minimum option.
        AddTapCommand(minimumPercentageCaption, "MinimumAmountRadioButtonCommand");
        minimumCaptionLayout.Children.Add(minimumPercentageCaption);

        var minimumFixedCaption = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
        minimumFixedCaption.SetBinding(VisualElement.IsVisibleProperty, "IsMinimumFixedAmountVisible");
        minimumFixedCaption.VerticalTextAlignment = TextAlignment.Center;
        var minimumFixedText = new FormattedString();
        minimumFixedText.Spans.Add(new Span { Text = "Minimum Amount" });
        minimumFixedText.Spans.Add(CreateCurrencySpan("({0}):"));
        minimumFixedCaption.FormattedText = minimumFixedText;
        AddTapCommand(minimumFixedCaption, "MinimumAmountRadioButtonCommand");
        minimumCaptionLayout.Children.Add(minimumFixedCaption);
        paymentTypeGrid.Children.Add(minimumCaptionLayout);

        var otherAmountCaption = new Label { Margin = new Thickness(-5, 0, 0, 0) };
        otherAmountCaption.SetBinding(Label.TextProperty, new Binding("OnlinePaymentCurrencyCode", stringFormat: "Other Amount({0}):", source: AppSettings.Current));
        Grid.SetRow(otherAmountCaption, 2);
        Grid.SetColumn(otherAmountCaption, 1);
        otherAmountCaption.VerticalOptions = LayoutOptions.CenterAndExpand;
        otherAmountCaption.VerticalTextAlignment = TextAlignment.Center;
        AddTapCommand(otherAmountCaption, "OtherAmountRadioButtonCommand");
        paymentTypeGrid.Children.Add(otherAmountCaption);

        var totalAmountValue = new Label();
        totalAmountValue.SetBinding(Label.TextProperty, "TotalAmount");
        Grid.SetRow(totalAmountValue, 0);
        Grid.SetColumn(totalAmountValue, 2);
        totalAmountValue.Margin = new Thickness(0, 0, 20, 0);
        totalAmountValue.VerticalOptions = LayoutOptions.CenterAndExpand;
        totalAmountValue.VerticalTextAlignment = TextAlignment.Center;
        totalAmountValue.HorizontalOptions = LayoutOptions.StartAndExpand;
        paymentTypeGrid.Children.Add(totalAmountValue);

        var minimumValueLayout = new StackLayout();
        minimumValueLayout.SetBinding(VisualElement.IsVisibleProperty, "IsMinimumAmountOptionVisible");
        Grid.SetRow(minimumValueLayout, 1);
        Grid.SetColumn(minimumValueLayout, 2);
        minimumValueLayout.Margin = new Thickness(0, 0, 20, 0);

        var minimumAmountValue = new Label();
        minimumAmountValue.SetBinding(Label.TextProperty, "MinimumAmount");
        minimumAmountValue.HorizontalOptions = LayoutOptions.StartAndExpand;
        minimumAmountValue.VerticalOptions = LayoutOptions.CenterAndExpand;
        minimumAmountValue.VerticalTextAlignment = TextAlignment.Center;
        // The reversing converter makes this label visible exactly when the fixed-amount label
        // below is hidden, so either MinimumAmount or MinimumFixedAmount is shown. If the resource
        // is missing or is not an IValueConverter, the "as" cast yields null and the binding has
        // no converter.
        minimumAmountValue.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMinimumFixedAmountVisible", converter: FindResource("ReverseBoolValueConverter") as IValueConverter));
        minimumValueLayout.Children.Add(minimumAmountValue);

        var minimumFixedAmountValue = new Label();
        minimumFixedAmountValue.SetBinding(Label.TextProperty, "MinimumFixedAmount");
        minimumFixedAmountValue.HorizontalOptions = LayoutOptions.StartAndExpand;
        minimumFixedAmountValue.VerticalOptions = LayoutOptions.CenterAndExpand;
        minimumFixedAmountValue.VerticalTextAlignment = TextAlignment.Center;
        minimumFixedAmountValue.SetBinding(VisualElement.IsVisibleProperty, "IsMinimumFixedAmountVisible");
        minimumValueLayout.Children.Add(minimumFixedAmountValue);
        paymentTypeGrid.Children.Add(minimumValueLayout);

        var otherAmountFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 5f,
            HeightRequest = 40,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HasShadow = false,
            Margin = new Thickness(0, 0, 20, 0),
            BackgroundColor = Color.WhiteSmoke
        };
        Grid.SetRow(otherAmountFrame, 2);
        Grid.SetColumn(otherAmountFrame, 2);

        // Entry.Text binds two-way by default, so typed text flows back into OtherAmountEntered on
        // the item; the numeric keyboard only affects the on-screen keyboard, not what text is
        // accepted.
        var otherAmountEntry = new NoUnderlineEntry();
        otherAmountEntry.SetBinding(Entry.TextProperty, "OtherAmountEntered");
        otherAmountEntry.BackgroundColor = Color.White;
        otherAmountEntry.Keyboard = Keyboard.Numeric;
        // The view model can lock the entry, presumably while another option is selected, by
        // clearing IsOtherAmountEntryEnabled.
        otherAmountEntry.SetBinding(VisualElement.IsEnabledProperty, "IsOtherAmountEntryEnabled");
        otherAmountEntry.WidthRequest = 60;
        otherAmountEntry.HeightRequest = 40;
        otherAmountEntry.MinimumHeightRequest = 40;
        otherAmountEntry.HorizontalOptions = LayoutOptions.StartAndExpand;

        var textChangedBehavior = new EventToCommandBehavior();
        textChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
        // The path goes through the page's BindingContext with the page as source, so the handler
        // lives on the page's view model rather than on the item; "." passes the current binding
        // context as the parameter.
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.OtherAmountEntryTextChangedCommand", source: this));
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
        otherAmountEntry.Behaviors.Add(textChangedBehavior);

        otherAmountFrame.Content = otherAmountEntry;
        paymentTypeGrid.Children.Add(otherAmountFrame);
        contentLayout.Children.Add(paymentTypeGrid);

        var otherAmountErrorLabel = new Label();
        otherAmountErrorLabel.SetBinding(Label.TextProperty, "OtherAmountErrorMessage");
        otherAmountErrorLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        otherAmountErrorLabel.FontSize = 10;
        // The path is matched by name exactly as written here, so the view model property must be
        // spelled the same way for the error label to toggle.
        otherAmountErrorLabel.SetBinding(VisualElement.IsVisibleProperty, "IsOtherAmountErrorMessaheVisible");
        otherAmountErrorLabel.Margin = new Thickness(0, 0, 0, 10);
        otherAmountErrorLabel.TextColor = Color.Red;
        contentLayout.Children.Add(otherAmountErrorLabel);

        // Remaining payment due
        var remainingDueLabel = new Label();
        remainingDueLabel.SetValue(VisualElement.StyleProperty, FindResource("TitleLabelStyle"));
        remainingDueLabel.SetBinding(VisualElement.IsVisibleProperty, "IsRemainingPaymentDueVisible");
        remainingDueLabel.Margin = new Thickness(5, 5, 0, 0);
        var remainingDueText = new FormattedString();
        // The currency span and the amount span are separated by a literal space span; with EUR
        // and 120.00 the label reads "The Remaining Payment Due(EUR) : 120.00".
        remainingDueText.Spans.Add(CreateCurrencySpan("The Remaining Payment Due({0}) :"));
        remainingDueText.Spans.Add(new Span { Text = " " });
        var remainingDueSpan = new Span();
        remainingDueSpan.SetBinding(Span.TextProperty, new Binding("RemainingPaymentDue", stringFormat: "{0}"));
        remainingDueText.Spans.Add(remainingDueSpan);
        remainingDueLabel.FormattedText = remainingDueText;
        contentLayout.Children.Add(remainingDueLabel);

        // Totals
        var totalsFrame = new Frame
        {
            Padding = new Thickness(10),
            Margin = new Thickness(10, 0, 10, 10),
            HasShadow = false
        };
        // This flag hides the whole totals frame and also drives the first row; the VAT and
        // grand-total rows share a second flag, so they can be hidden while the total still shows.
        totalsFrame.SetBinding(VisualElement.IsVisibleProperty, "IsTotalVisible");

        var totalsLayout = new StackLayout();
        totalsLayout.Children.Add(CreateTotalRow("Total Amount", "TotalAmount", "IsTotalVisible"));
        totalsLayout.Children.Add(CreateTotalRow("VAT", "TotalVATAmount", "VatAndGrandTotalVisibility"));
        totalsLayout.Children.Add(CreateTotalRow("Grand Total", "GrandTotal", "VatAndGrandTotalVisibility"));
        totalsFrame.Content = totalsLayout;
        contentLayout.Children.Add(totalsFrame);

        var payNowButton = new Button { Text = "Pay Now" };
        // The button colour follows the theme colour on AppSettings.Current rather than anything
        // on the item.
        payNowButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payNowButton.HorizontalOptions = LayoutOptions.EndAndExpand;
        payNowButton.TextColor = Color.White;
        payNowButton.CornerRadius = 5;
        payNowButton.Margin = new Thickness(0, 5, 5, 0);
        payNowButton.HeightRequest = 40;
        payNowButton.Padding = new Thickness(10);
        // Like the tap commands, the button calls a command on the page's view model and passes
        // the cell's item, so that command must work out which invoice to pay from the parameter.
        payNowButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PayNowCommand", source: this));
        payNowButton.SetBinding(Button.CommandParameterProperty, ".");
        payNowButton.SetBinding(VisualElement.IsVisibleProperty, "IsPayNowVisible");
        contentLayout.Children.Add(payNowButton);

        outerGrid.Children.Add(contentLayout);
        cell.View = outerGrid;
        return cell;
    }

    /// <summary>
    /// Builds one totals line: two equal star columns, a bold fixed caption on the left and a bold
    /// amount on the right followed by a space and the currency code, for example "150.00 EUR".
    /// amountPath and visibilityPath are binding paths on the item.
    /// </summary>
    private Grid CreateTotalRow(string caption, string amountPath, string visibilityPath)
    {
        var rowGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star } },
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        // Each row binds its own visibility, so rows hide independently inside the shared totals
        // frame.
        rowGrid.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);

        var captionLabel = new Label
        {
            Text = caption,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HeightRequest = 25,
            FontAttributes = FontAttributes.Bold
        };
        Grid.SetRow(captionLabel, 0);
        Grid.SetColumn(captionLabel, 0);
        rowGrid.Children.Add(captionLabel);

        var amountLabel = new Label
        {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HeightRequest = 25,
            FontAttributes = FontAttributes.Bold
        };
        Grid.SetRow(amountLabel, 0);
        Grid.SetColumn(amountLabel, 1);
        var amountText = new FormattedString();
        var amountSpan = new Span();
        // The "{0}" format renders the bound value with its default string conversion, with no
        // added text.
        amountSpan.SetBinding(Span.TextProperty, new Binding(amountPath, stringFormat: "{0}"));
        amountText.Spans.Add(amountSpan);
        amountText.Spans.Add(new Span { Text = " " });
        // A null format renders the currency code on its own, with no brackets or colon.
        amountText.Spans.Add(CreateCurrencySpan(null));
        amountLabel.FormattedText = amountText;
        rowGrid.Children.Add(amountLabel);

        return rowGrid;
    }

    /// <summary>
    /// Each call makes a new span bound to OnlinePaymentCurrencyCode. The source is the
    /// AppSettings.Current instance read when the span is built, so a later replacement of Current
    /// is not picked up. stringFormat wraps the code, for example "({0}):" gives "(EUR):".
    /// </summary>
    private static Span CreateCurrencySpan(string stringFormat)
    {
        var span = new Span();
        span.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", stringFormat: stringFormat, source: AppSettings.Current));
        return span;
    }

    private void AddTapCommand(View view, string commandName)
    {
        var tapGesture = new TapGestureRecognizer();
        // Prefixing "BindingContext." and using the page as source means commandName must name a
        // command property on the page's view model; if it does not, the tap does nothing.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + commandName, source: this));
        // "." binds the parameter to the tapped view's binding context, which is the cell's item.
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        tapGesture.NumberOfTapsRequired = 1;
        view.GestureRecognizers.Add(tapGesture);
    }

    /// <summary>
    /// Resolves a resource key against the page's Resources first and then the application's, so a
    /// page entry shadows an application entry with the same key; returns null when neither holds
    /// the key.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }
        // The Application.Current check keeps the lookup from failing when no application instance
        // is present; the method then falls through to null.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }
}
