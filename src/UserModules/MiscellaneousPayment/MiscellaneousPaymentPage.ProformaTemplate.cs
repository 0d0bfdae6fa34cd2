/*
 * Builds in code the cell shown for each payment row: a header frame holding a checkbox, the
 * description, a download icon and an expand arrow, and below it a details frame with student,
 * expiry date, amount, VAT and total. Data bindings without an explicit source resolve against the
 * row item that the cell inherits as its BindingContext. Tap gestures bind their command to the
 * BindingContext of either the page or the list view, and pass the row item as the parameter.
 * Caption and value labels come from CreateDetailLabel. Styles and colours are looked up through
 * FindResource, which checks the page first and then the application.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.MiscellaneousPayment;

[XamlFilePath("Views/UserModules/MiscellaneousPayment/MiscellaneousPaymentPage.xaml")]
public partial class MiscellaneousPaymentPage {
    /// <summary>
    /// Returns a ViewCell typed as object, and builds a new tree of views on every call, so no view
    /// is shared between rows.
    /// </summary>
    private object LoadDataTemplate() {
        var headerFrame = new Frame {
            CornerRadius = 5f,
            HasShadow = false,
            Padding = new Thickness(5, 5, 5, 0),
            HeightRequest = 45,
            IsClippedToBounds = true
        };
        // Resources are resolved while the cell is built, so a missing key throws a
        // KeyNotFoundException at that point rather than leaving the border unstyled.
        headerFrame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
        // The same expand/collapse command is also attached to the arrow layout and the arrow
        // image, with the row item as the parameter in each case.
        headerFrame.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.DetailsExpandCollapseClickCommand"));

        var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

        var checkBoxLayout = new StackLayout();
        // This command comes from the list view's BindingContext, not the page's. Because the
        // checkbox is InputTransparent, taps fall through to this layout's recognizer, and the
        // checked state changes only through the IsCheckBoxChecked binding.
        var checkBoxTap = CreateTapGesture(beamHistoryListview, "BindingContext.CheckboxClickCommand");
        checkBoxTap.NumberOfTapsRequired = 1;
        checkBoxLayout.GestureRecognizers.Add(checkBoxTap);

        var androidCheckBox = new CheckBox {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            InputTransparent = true,
            Scale = 1,
            Margin = new Thickness(0, 0, 0, 0)
        };
        androidCheckBox.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsCheckBoxEnabled"));
        androidCheckBox.SetBinding(VisualElement.OpacityProperty, new Binding("CheckBoxOpacity"));
        androidCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsCheckBoxChecked"));
        androidCheckBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCheckBoxVisible"));
        androidCheckBox.SetBinding(CheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));

        // This differs from the Android checkbox only in its Scale of 0.8, which makes it smaller
        // on iOS.
        var iosCheckBox = new CheckBox {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            InputTransparent = true,
            Scale = 0.8,
            Margin = new Thickness(0, 0, 0, 0)
        };
        iosCheckBox.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsCheckBoxEnabled"));
        iosCheckBox.SetBinding(VisualElement.OpacityProperty, new Binding("CheckBoxOpacity"));
        iosCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsCheckBoxChecked"));
        iosCheckBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCheckBoxVisible"));
        iosCheckBox.SetBinding(CheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));

        var checkBoxPlatform = new OnPlatform<View>();
        checkBoxPlatform.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = androidCheckBox });
        checkBoxPlatform.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iosCheckBox });
        // The cast applies OnPlatform's conversion to the value for the running platform. A
        // platform other than Android or iOS gets the OnPlatform default, and no default is set
        // here.
        checkBoxLayout.Children.Add((View)checkBoxPlatform);
        headerLayout.Children.Add(checkBoxLayout);

        var descriptionLabel = CreateDetailLabel("Description :", new Binding("Description"));
        descriptionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        descriptionLabel.VerticalOptions = LayoutOptions.Center;
        descriptionLabel.Margin = new Thickness(0, 0, 0, 0);
        headerLayout.Children.Add(descriptionLabel);

        var downloadImage = new CachedImage {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            WidthRequest = 25,
            HeightRequest = 25,
            Aspect = Aspect.AspectFit,
            DownsampleToViewSize = true
        };
        // The image source is a fixed file name converted once. Only its visibility is bound per
        // row.
        downloadImage.SetValue(CachedImage.SourceProperty, new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("download.png"));
        downloadImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("DownloadIconVisibility"));
        // Like the checkbox, the download command is read from the list view's BindingContext and
        // receives the row item.
        downloadImage.GestureRecognizers.Add(CreateTapGesture(beamHistoryListview, "BindingContext.DownloadCommand"));
        headerLayout.Children.Add(downloadImage);

        var arrowLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
        arrowLayout.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.DetailsExpandCollapseClickCommand"));

        var arrowImage = new CachedImage {
            Margin = new Thickness(10, 0, 10, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Scale = 0.8,
            IsVisible = true
        };
        arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
        arrowImage.GestureRecognizers.Add(CreateTapGesture(this, "BindingContext.DetailsExpandCollapseClickCommand"));
        arrowLayout.Children.Add(arrowImage);
        headerLayout.Children.Add(arrowLayout);

        headerFrame.Content = headerLayout;

        // The negative top margin pulls this frame up by 5 units so it overlaps the header frame,
        // whose bottom padding is 0, making the two frames read as one card.
        var detailsFrame = new Frame {
            CornerRadius = 5f,
            HasShadow = false,
            Margin = new Thickness(0, -5, 0, 0),
            Padding = new Thickness(6),
            IsClippedToBounds = true
        };
        detailsFrame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
        // The details stay hidden until the row item's DetailsVisibility is true, and the header
        // taps drive that value through the page's command.
        detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

        var detailsLayout = new StackLayout {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(10, 5, 10, 5)
        };

        var studentLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        studentLayout.Children.Add(CreateDetailLabel("Student :", new Binding("StudentName")));
        detailsLayout.Children.Add(studentLayout);

        var expiryLayout = new StackLayout {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Margin = new Thickness(0, 5, 0, 0)
        };
        // The format gives a two-digit day, the abbreviated month name from the current culture
        // and a four-digit year, joined by hyphens.
        expiryLayout.Children.Add(CreateDetailLabel("Expiry Date :", new Binding("ExpiryDate", stringFormat: "{0:dd-MMM-yyyy}")));
        detailsLayout.Children.Add(expiryLayout);

        var amountLabel = CreateDetailLabel("Amount :", new Binding("Amount"));
        amountLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        amountLabel.HorizontalTextAlignment = TextAlignment.Start;
        amountLabel.Margin = new Thickness(0, 5, 0, 0);
        detailsLayout.Children.Add(amountLabel);

        var vatLabel = CreateDetailLabel("VAT :", new Binding("VatAmount"));
        vatLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        vatLabel.HorizontalTextAlignment = TextAlignment.Start;
        vatLabel.Margin = new Thickness(0, 5, 0, 0);
        // The source is the page itself, so this visibility follows the page view model's
        // IsExtraAmountVatEnabled and changes for every row at once, not per item.
        vatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountVatEnabled", source: this));
        detailsLayout.Children.Add(vatLabel);

        var totalLabel = CreateDetailLabel("Total :", new Binding("TotalAmount"));
        totalLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        totalLabel.HorizontalTextAlignment = TextAlignment.Start;
        totalLabel.Margin = new Thickness(0, 5, 0, 0);
        // Two more spans are appended after the bound value, so the label reads caption, space,
        // amount, space, currency code. The currency code is bound to AppSettings.Current, not to
        // the row item.
        totalLabel.FormattedText.Spans.Add(new Span { Text = " " });
        var currencySpan = new Span();
        currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
        currencySpan.SetValue(Span.StyleProperty, FindResource("TitleLabelStyle"));
        totalLabel.FormattedText.Spans.Add(currencySpan);
        detailsLayout.Children.Add(totalLabel);

        detailsFrame.Content = detailsLayout;

        var rootLayout = new StackLayout();
        rootLayout.Children.Add(headerFrame);
        rootLayout.Children.Add(detailsFrame);

        return new ViewCell { View = rootLayout };
    }

    /// <summary>
    /// Builds three spans: the caption in DescriptionLabelStyle, a single space, and the bound
    /// value in TitleLabelStyle. For example, "Amount :" with an Amount of 50 shows "Amount : 50".
    /// The value binding has no source of its own, so it resolves against the label's inherited
    /// BindingContext.
    /// </summary>
    private Label CreateDetailLabel(string caption, BindingBase valueBinding) {
        var captionSpan = new Span { Text = caption };
        captionSpan.SetValue(Span.StyleProperty, FindResource("DescriptionLabelStyle"));

        var valueSpan = new Span();
        valueSpan.SetBinding(Span.TextProperty, valueBinding);
        valueSpan.SetValue(Span.StyleProperty, FindResource("TitleLabelStyle"));

        var formattedText = new FormattedString();
        formattedText.Spans.Add(captionSpan);
        formattedText.Spans.Add(new Span { Text = " " });
        formattedText.Spans.Add(valueSpan);
        return new Label { FormattedText = formattedText };
    }

    /// <summary>
    /// Static because it touches no page state. The command path is read from the given source
    /// object. The parameter binding "." yields the recognizer's own BindingContext, which it
    /// inherits from the view it is attached to, so it is the row item.
    /// </summary>
    private static TapGestureRecognizer CreateTapGesture(object source, string commandPath) {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: source));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        return tap;
    }

    /// <summary>
    /// Looks in the page's resources before the application's, so a page-level key overrides an
    /// application-level key with the same name. If neither has the key, it throws instead of
    /// returning null.
    /// </summary>
    private object FindResource(string key) {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
