/*
 * Builds the visual cell for one bounced-cheque row in a list. The header holds a checkbox chosen
 * per platform, a receipt caption and an expand arrow. Below it sits a details frame whose
 * visibility follows the row's DetailsVisibility. Taps are bound to commands on named objects,
 * looked up first in the cell's name scope and then in the outer scope fields. Styles and colours
 * come from parentValues and then from the application. Both the scope fields and parentValues
 * must be set before LoadDataTemplate runs, because the lookups start during construction.
 */
#pragma warning disable 1591
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement {
    public partial class ChequeReplacementPage {
        private sealed partial class BouncedPdcTemplateLoader {
            /// <summary>
            /// Outer name scopes that FindByName searches after the cell's own scope, in the order
            /// _scope166, _scope148, _scope110, _scope35, _scope6, _scope0. Null entries are
            /// skipped, not treated as errors.
            /// </summary>
            internal NameScope _scope0, _scope6, _scope35, _scope110, _scope148, _scope166;
            /// <summary>
            /// Searched in order by FindResource. It must be non-null before LoadDataTemplate is
            /// called, because the foreach over a null array throws before any fallback to
            /// Application.Current.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Returns a ViewCell whose root StackLayout holds the header frame and then the
            /// details frame. Row-level bindings resolve against the list item that becomes the
            /// cell's BindingContext.
            /// </summary>
            internal object LoadDataTemplate() {
                var cell = new ViewCell();
                // The cell scope is registered before any lookup so FindByName checks it first.
                // Nothing here names elements in it, so the page and list-view lookups fall
                // through to the outer scopes.
                var cellScope = new NameScope();
                NameScope.SetNameScope(cell, cellScope);

                var root = new StackLayout();

                // Header: selection checkbox, receipt number and expand arrow
                var headerFrame = new Frame {
                    CornerRadius = 5f,
                    HasShadow = false,
                };
                // FindResource throws XamlParseException when the key is absent, so a missing
                // BorderColor resource makes the whole template load fail.
                headerFrame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
                // A padding of -2 on every side lets the header content reach 2 units into the
                // frame's edge. IsClippedToBounds then cuts off anything drawn past the frame.
                headerFrame.Padding = new Thickness(-2);
                headerFrame.HeightRequest = 44;
                headerFrame.IsClippedToBounds = true;
                // The header frame, the arrow layout and the arrow image each get their own
                // recognizer bound to the page's expand/collapse command. Each one passes the row
                // item as the command parameter.
                headerFrame.GestureRecognizers.Add(CreateCommandTap(cellScope, "chequeReplacementPage", "BindingContext.BounceExpandCollapseClickCommand"));

                var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var checkBoxLayout = new StackLayout();
                // Unlike the expand taps, this command is taken from the list view's
                // BindingContext, not from the page's.
                var checkBoxTap = CreateCommandTap(cellScope, "beamBouncedListView", "BindingContext.CheckboxClickCommand");
                checkBoxTap.NumberOfTapsRequired = 1;
                checkBoxLayout.GestureRecognizers.Add(checkBoxTap);

                // InputTransparent stops the checkbox from handling taps itself, so a tap reaches
                // checkBoxLayout's recognizer. The checked state shown comes from the
                // IsBounceCheckBoxChecked binding.
                var androidCheckBox = new CheckBox {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 30,
                    WidthRequest = 25,
                    InputTransparent = true,
                    Scale = 1,
                    Margin = new Thickness(0, 0, 0, 0),
                };
                // Both platform variants get identical bindings; only scale, margin and sizing
                // differ between them.
                BindBounceCheckBox(androidCheckBox, CheckBox.IsCheckedProperty, CheckBox.ColorProperty);

                var iosCheckBox = new CheckBox {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 30,
                    WidthRequest = 25,
                    InputTransparent = true,
                    Scale = 0.8,
                    Margin = new Thickness(2, 0, 0, 0),
                };
                BindBounceCheckBox(iosCheckBox, CheckBox.IsCheckedProperty, CheckBox.ColorProperty);

                // Both checkboxes are built, but the cast to View takes the Value whose platform
                // list matches the running platform.
                var platformCheckBox = new OnPlatform<View>();
                platformCheckBox.Platforms.Add(new On { Platform = new global::System.Collections.Generic.List<string>(1) { "Android" }, Value = androidCheckBox });
                platformCheckBox.Platforms.Add(new On { Platform = new global::System.Collections.Generic.List<string>(1) { "iOS" }, Value = iosCheckBox });
                checkBoxLayout.Children.Add((View)platformCheckBox);
                headerLayout.Children.Add(checkBoxLayout);

                var receiptLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(5, 0, 10, 0),
                };
                // The caption stays fixed while the value span follows ReceiptNo on the row item.
                receiptLabel.FormattedText = CreateCaptionValueText("Receipt :", new Binding("ReceiptNo"));
                headerLayout.Children.Add(receiptLabel);

                var arrowLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
                arrowLayout.GestureRecognizers.Add(CreateCommandTap(cellScope, "chequeReplacementPage", "BindingContext.BounceExpandCollapseClickCommand"));

                var arrowImage = new global::FFImageLoading.Forms.CachedImage {
                    Margin = new Thickness(10, 0, 10, 0),
                };
                // The arrow's image source is bound to ArrowImageSource on the row item.
                arrowImage.SetBinding(global::FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("ArrowImageSource"));
                arrowImage.HorizontalOptions = LayoutOptions.EndAndExpand;
                arrowImage.VerticalOptions = LayoutOptions.CenterAndExpand;
                arrowImage.Scale = 0.8;
                arrowImage.IsVisible = true;
                arrowImage.GestureRecognizers.Add(CreateCommandTap(cellScope, "chequeReplacementPage", "BindingContext.BounceExpandCollapseClickCommand"));
                arrowLayout.Children.Add(arrowImage);
                headerLayout.Children.Add(arrowLayout);

                headerFrame.Content = headerLayout;
                root.Children.Add(headerFrame);

                // Details shown when the row is expanded
                var detailsFrame = new Frame {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Margin = new Thickness(0, -5, 0, 0),
                };
                detailsFrame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
                detailsFrame.Padding = new Thickness(6);
                detailsFrame.IsClippedToBounds = true;
                // The details stay hidden unless the row's DetailsVisibility is true.
                detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

                var detailsLayout = new StackLayout {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(10, 5, 10, 5),
                };

                var yearLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                };
                var yearLabel = new Label();
                yearLabel.FormattedText = CreateCaptionValueText("Year :", new Binding("FinancialYearTitle"));
                yearLayout.Children.Add(yearLabel);

                var statusLabel = new Label();
                statusLabel.SetBinding(Label.TextProperty, new Binding("ChequeStatus"));
                statusLabel.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));
                statusLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                statusLabel.HorizontalTextAlignment = TextAlignment.End;
                yearLayout.Children.Add(statusLabel);
                detailsLayout.Children.Add(yearLayout);

                var dueDateLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Margin = new Thickness(0, 5, 0, 0),
                };
                var dueDateLabel = new Label();
                // The format gives a two-digit day, an abbreviated month name and a four-digit
                // year, joined by dashes. The month text depends on the current culture.
                dueDateLabel.FormattedText = CreateCaptionValueText("Due Date :", new Binding("DueDate", stringFormat: "{0:dd-MMM-yyyy}"));
                dueDateLayout.Children.Add(dueDateLabel);
                detailsLayout.Children.Add(dueDateLayout);

                var amountLabel = CreateDetailLabel();
                amountLabel.FormattedText = CreateCaptionValueText("Amount :", new Binding("Amount"));
                detailsLayout.Children.Add(amountLabel);

                var extraChargesLabel = CreateDetailLabel();
                // Visibility follows a page-level flag, not the row item. The page object is found
                // once, when the template loads.
                extraChargesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountEnabled", source: FindByName(cellScope, "chequeReplacementPage")));
                // F2 always prints two decimals, so an ExtraCharge of 12.5 appears as "12.50".
                extraChargesLabel.FormattedText = CreateCaptionValueText("Extra Charges :", new Binding("ExtraCharge", stringFormat: "{0:F2}"));
                detailsLayout.Children.Add(extraChargesLabel);

                var vatLabel = CreateDetailLabel();
                vatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountVatEnabled", source: FindByName(cellScope, "chequeReplacementPage")));
                // VAT has no format string, so it shows the bound value's default text.
                vatLabel.FormattedText = CreateCaptionValueText("VAT :", new Binding("VAT"));
                detailsLayout.Children.Add(vatLabel);

                var remarkLabel = CreateDetailLabel();
                remarkLabel.FormattedText = CreateCaptionValueText("Remark :", new Binding("Remarks"));
                detailsLayout.Children.Add(remarkLabel);

                detailsFrame.Content = detailsLayout;
                root.Children.Add(detailsFrame);

                cell.View = root;
                return cell;
            }

            /// <summary>
            /// Gives each stacked detail line the same start alignment and 5-unit top gap.
            /// </summary>
            private static Label CreateDetailLabel() {
                return new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0, 5, 0, 0),
                };
            }

            /// <summary>
            /// Produces three spans: the caption in DescriptionLabelStyle, a single space, and the
            /// bound value in TitleLabelStyle. Only the value span changes when the row's data
            /// changes.
            /// </summary>
            private FormattedString CreateCaptionValueText(string caption, BindingBase valueBinding) {
                var text = new FormattedString();

                var captionSpan = new Span { Text = caption };
                captionSpan.SetValue(Span.StyleProperty, FindResource("DescriptionLabelStyle"));
                text.Spans.Add(captionSpan);

                text.Spans.Add(new Span { Text = " " });

                var valueSpan = new Span();
                valueSpan.SetBinding(Span.TextProperty, valueBinding);
                valueSpan.SetValue(Span.StyleProperty, FindResource("TitleLabelStyle"));
                text.Spans.Add(valueSpan);

                return text;
            }

            /// <summary>
            /// Binds visibility, enabled state, opacity and checked state to the row item. The
            /// colour comes instead from AppSettings.Current, so every row shares the theme colour.
            /// </summary>
            private static void BindBounceCheckBox(BindableObject checkBox, BindableProperty isCheckedProperty, BindableProperty colorProperty) {
                checkBox.SetBinding(isCheckedProperty, new Binding("IsBounceCheckBoxChecked"));
                checkBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBouncedCheckBoxVisible"));
                checkBox.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBounceCheckBoxEnabled"));
                checkBox.SetBinding(VisualElement.OpacityProperty, new Binding("CheckBoxOpacity"));
                checkBox.SetBinding(colorProperty, new Binding("Settings.ThemeColor", source: global::pelriTia.MobileApp.Forms.AppSettings.Current));
            }

            /// <summary>
            /// The command is read from commandPath on the named object, and "." passes the row
            /// item itself as the parameter. FindByName runs immediately, so an unknown name throws
            /// during template loading.
            /// </summary>
            private TapGestureRecognizer CreateCommandTap(NameScope cellScope, string sourceName, string commandPath) {
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: FindByName(cellScope, sourceName)));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                return tap;
            }

            /// <summary>
            /// The first non-null match wins, searching the cell scope and then the outer scopes
            /// from _scope166 down to _scope0. If every scope misses, a XamlParseException naming
            /// the reference is thrown.
            /// </summary>
            private object FindByName(NameScope cellScope, string name) {
                foreach (INameScope scope in new INameScope[] { cellScope, _scope166, _scope148, _scope110, _scope35, _scope6, _scope0 }) {
                    var value = scope?.FindByName(name);
                    if (value != null)
                        return value;
                }
                throw new XamlParseException($"Can not find the object referenced by `{name}`");
            }

            /// <summary>
            /// Each entry in parentValues is checked in order, and only VisualElement or
            /// Application entries are consulted. The first dictionary holding the key wins, then
            /// Application.Current. Otherwise a XamlParseException is thrown.
            /// </summary>
            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var elementValue))
                        return elementValue;
                    if (parent is Application parentApplication && parentApplication.Resources.TryGetValue(key, out var parentValue))
                        return parentValue;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                throw new XamlParseException($"StaticResource not found for key {key}");
            }
        }
    }
}
