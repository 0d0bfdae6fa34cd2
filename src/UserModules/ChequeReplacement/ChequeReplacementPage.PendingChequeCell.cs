/*
 * Builds, in code, the list cell for a pending cheque: a bordered header with a selection
 * checkbox, a receipt caption and an expand/collapse arrow, above a details frame whose visibility
 * follows the row's DetailsVisibility. Bindings without a source resolve against each row's item.
 * The commands and the extra-charge and VAT visibility flags instead reach through the
 * BindingContext of the page or of the list view. Caption and value pairs are composed as styled
 * spans, and styles and the border colour are looked up in the page's resources first, then the
 * application's.
 */
#nullable disable
using System.Collections.Generic;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using InputKitCheckBox = Xamarin.Forms.CheckBox;

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement;

public partial class ChequeReplacementPage
{
  /// <summary>
  /// Every call builds a fresh tree of views with nothing shared between calls, so one cell can be
  /// created per row.
  /// </summary>
  private ViewCell CreatePendingChequeCell()
  {
    var cell = new ViewCell();
    var cellLayout = new StackLayout();

    var headerFrame = new Frame
    {
      CornerRadius = 5f,
      HasShadow = false,
      Padding = new Thickness(-2),
      HeightRequest = 45,
      IsClippedToBounds = true
    };
    // The resource comes back as a plain object, so it is applied through SetValue rather than in
    // the initializer; a missing key throws here while the cell is being built.
    headerFrame.SetValue(Frame.BorderColorProperty, FindTemplateResource("BorderColor"));
    // The header frame, the arrow holder and the arrow image each get their own recognizer from
    // CreateExpandCollapseTap, and all three send the same row item to the same page command.
    headerFrame.GestureRecognizers.Add(CreateExpandCollapseTap());

    var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

    var checkBoxHolder = new StackLayout();
    var checkBoxTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
    // The command is taken from the list view's BindingContext, not the row's, while the "."
    // parameter passes the row item itself, so the handler knows which cheque was tapped.
    checkBoxTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CheckboxClickCommand", source: beamPendingListView));
    checkBoxTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
    checkBoxHolder.GestureRecognizers.Add(checkBoxTap);

    // InputTransparent lets taps fall through to checkBoxHolder's recognizer, so the checked state
    // changes only through the command and the IsPendingCheckBoxEnabled binding.
    var androidCheckBox = new CheckBox
    {
      HorizontalOptions = LayoutOptions.StartAndExpand,
      VerticalOptions = LayoutOptions.CenterAndExpand,
      HeightRequest = 30,
      WidthRequest = 25,
      InputTransparent = true,
      Scale = 1,
      Margin = new Thickness(0, 0, 0, 0)
    };
    androidCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsPendingCheckBoxEnabled"));
    androidCheckBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPendingCheckBoxVisible"));
    androidCheckBox.SetBinding(CheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));

    // InputKitCheckBox is an alias of Xamarin.Forms.CheckBox, so this variant is the same control
    // type as the Android one, differing only in scale and left margin.
    var iosCheckBox = new InputKitCheckBox
    {
      HorizontalOptions = LayoutOptions.StartAndExpand,
      VerticalOptions = LayoutOptions.CenterAndExpand,
      HeightRequest = 30,
      WidthRequest = 25,
      InputTransparent = true,
      Scale = 0.8,
      Margin = new Thickness(2, 0, 0, 0)
    };
    iosCheckBox.SetBinding(InputKitCheckBox.IsCheckedProperty, new Binding("IsPendingCheckBoxEnabled"));
    iosCheckBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPendingCheckBoxVisible"));
    iosCheckBox.SetBinding(InputKitCheckBox.ColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));

    // OnPlatform holds both variants, and the cast below relies on its implicit conversion to
    // yield the entry for the running platform.
    var platformCheckBox = new OnPlatform<View>();
    platformCheckBox.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = androidCheckBox });
    platformCheckBox.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iosCheckBox });
    checkBoxHolder.Children.Add((View)platformCheckBox);
    headerLayout.Children.Add(checkBoxHolder);

    var receiptLabel = new Label
    {
      HorizontalOptions = LayoutOptions.StartAndExpand,
      VerticalOptions = LayoutOptions.Center,
      Margin = new Thickness(5, 0, 10, 0),
      FormattedText = CreateCaptionValue("Receipt :", new Binding("ReceiptNo"))
    };
    headerLayout.Children.Add(receiptLabel);

    var arrowHolder = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
    arrowHolder.GestureRecognizers.Add(CreateExpandCollapseTap());
    var arrowImage = new CachedImage
    {
      Margin = new Thickness(10, 0, 10, 0),
      HorizontalOptions = LayoutOptions.EndAndExpand,
      VerticalOptions = LayoutOptions.CenterAndExpand,
      Scale = 0.8,
      IsVisible = true
    };
    arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
    arrowImage.GestureRecognizers.Add(CreateExpandCollapseTap());
    arrowHolder.Children.Add(arrowImage);
    headerLayout.Children.Add(arrowHolder);

    headerFrame.Content = headerLayout;
    cellLayout.Children.Add(headerFrame);

    // The negative top margin pulls the details frame up under the header so their borders read as
    // one card.
    var detailsFrame = new Frame
    {
      CornerRadius = 5f,
      HasShadow = false,
      Margin = new Thickness(0, -5, 0, 0),
      Padding = new Thickness(6),
      IsClippedToBounds = true
    };
    detailsFrame.SetValue(Frame.BorderColorProperty, FindTemplateResource("BorderColor"));
    detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

    var detailsLayout = new StackLayout
    {
      VerticalOptions = LayoutOptions.Fill,
      HorizontalOptions = LayoutOptions.Fill,
      Padding = new Thickness(10, 5, 10, 5)
    };

    var yearRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
    var yearLabel = new Label { FormattedText = CreateCaptionValue("Year :", new Binding("FinancialYearTitle")) };
    yearRow.Children.Add(yearLabel);
    var statusLabel = new Label
    {
      HorizontalOptions = LayoutOptions.EndAndExpand,
      HorizontalTextAlignment = TextAlignment.End
    };
    statusLabel.SetBinding(Label.TextProperty, new Binding("ChequeStatus"));
    statusLabel.SetValue(VisualElement.StyleProperty, FindTemplateResource("DescriptionLabelStyle"));
    yearRow.Children.Add(statusLabel);
    detailsLayout.Children.Add(yearRow);

    var dueDateRow = new StackLayout
    {
      Orientation = StackOrientation.Horizontal,
      Spacing = 0,
      Margin = new Thickness(0, 5, 0, 0)
    };
    var dueDateLabel = new Label { FormattedText = CreateCaptionValue("Due Date :", new Binding("DueDate", stringFormat: "{0:dd-MMM-yyyy}")) };
    dueDateRow.Children.Add(dueDateLabel);
    detailsLayout.Children.Add(dueDateRow);

    var amountLabel = CreateDetailLabel("Amount :", new Binding("Amount"));
    detailsLayout.Children.Add(amountLabel);

    // The F2 format always shows two decimals, so an ExtraCharge of 12.5 shows as "12.50" and 3
    // shows as "3.00".
    var extraChargeLabel = CreateDetailLabel("Extra Charges :", new Binding("ExtraCharge", stringFormat: "{0:F2}"));
    // This visibility is bound through the page's BindingContext (source: this) rather than the
    // row item, so one flag shows or hides the line on every row together.
    extraChargeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountEnabled", source: this));
    detailsLayout.Children.Add(extraChargeLabel);

    var vatLabel = CreateDetailLabel("VAT :", new Binding("VAT"));
    vatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountVatEnabled", source: this));
    detailsLayout.Children.Add(vatLabel);

    var remarkLabel = CreateDetailLabel("Remark :", new Binding("Remarks"));
    detailsLayout.Children.Add(remarkLabel);

    detailsFrame.Content = detailsLayout;
    cellLayout.Children.Add(detailsFrame);

    cell.View = cellLayout;
    return cell;
  }

  /// <summary>
  /// A new recognizer is returned on each call so each view gets its own instance. The command
  /// resolves through the page's BindingContext, and the parameter is the row item the view is
  /// bound to.
  /// </summary>
  private TapGestureRecognizer CreateExpandCollapseTap()
  {
    var tap = new TapGestureRecognizer();
    tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PendingExpandCollapseClickCommand", source: this));
    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
    return tap;
  }

  /// <summary>
  /// Wraps CreateCaptionValue in a left-aligned label with a 5-unit top margin, giving the details
  /// lines an even gap between them.
  /// </summary>
  private Label CreateDetailLabel(string caption, BindingBase valueBinding)
  {
    return new Label
    {
      HorizontalOptions = LayoutOptions.StartAndExpand,
      HorizontalTextAlignment = TextAlignment.Start,
      Margin = new Thickness(0, 5, 0, 0),
      FormattedText = CreateCaptionValue(caption, valueBinding)
    };
  }

  /// <summary>
  /// The result is three spans: the fixed caption in DescriptionLabelStyle, a single space, and the
  /// bound value in TitleLabelStyle. For example, "Remark :" followed by a Remarks value of "Lost"
  /// displays as "Remark : Lost".
  /// </summary>
  private FormattedString CreateCaptionValue(string caption, BindingBase valueBinding)
  {
    var formattedString = new FormattedString();

    var captionSpan = new Span { Text = caption };
    captionSpan.SetValue(Span.StyleProperty, FindTemplateResource("DescriptionLabelStyle"));
    formattedString.Spans.Add(captionSpan);

    formattedString.Spans.Add(new Span { Text = " " });

    var valueSpan = new Span();
    valueSpan.SetBinding(Span.TextProperty, valueBinding);
    valueSpan.SetValue(Span.StyleProperty, FindTemplateResource("TitleLabelStyle"));
    formattedString.Spans.Add(valueSpan);

    return formattedString;
  }

  /// <summary>
  /// Page resources take precedence over application resources for the same key. The
  /// Application.Current check lets lookup fall straight to the exception when no application
  /// object exists.
  /// </summary>
  private object FindTemplateResource(string key)
  {
    if (Resources.TryGetValue(key, out var value))
      return value;
    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
      return value;
    // The exception names the missing key, and because every caller runs during cell construction,
    // a missing style or colour surfaces as soon as a cell is built.
    throw new KeyNotFoundException($"StaticResource not found for key {key}");
  }
}
