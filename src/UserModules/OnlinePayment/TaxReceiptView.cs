/*
 * Builds the header row of a receipt table as a Xamarin.Forms grid: three title labels over
 * proportional columns, then a thin separator line beneath them. The third title joins fixed text
 * with the currency code bound from the app settings object. Label styles come from
 * ResolveStaticResource, which searches the elements in parentValues and then the application's
 * resources.
 */
namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;
using Xamarin.Forms;

public partial class TaxReceiptView {
    private sealed partial class ReceiptHeaderTemplateLoader {
        /// <summary>
        /// Elements whose Resources are searched in array order before the application's; when
        /// null, lookup goes straight to the application.
        /// </summary>
        private object[] parentValues;

        internal object LoadDataTemplate() {
            // Star widths 0.2/0.5/0.3 split the width left after the two 10-unit spacings; for 320
            // wide, 300 remain, giving 60, 150 and 90.
            var headerGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) } },
                ColumnSpacing = 10.0,
                RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto } }
            };

            // The "as Style" cast gives null when the key is missing or holds a non-Style value,
            // leaving the label with default styling.
            var serialLabel = new Label
            {
                Text = "SI No.",
                Style = ResolveStaticResource("TitleLabelStyle") as Style,
                Margin = new Thickness(10.0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(serialLabel, 0);
            Grid.SetRow(serialLabel, 0);
            headerGrid.Children.Add(serialLabel);

            var descriptionLabel = new Label
            {
                Text = "Description",
                Style = ResolveStaticResource("TitleLabelStyle") as Style,
                Margin = new Thickness(10.0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(descriptionLabel, 1);
            Grid.SetRow(descriptionLabel, 0);
            headerGrid.Children.Add(descriptionLabel);

            var currencySpan = new Span();
            // The binding source is the settings object itself, not the row's BindingContext, so
            // the code is read from there.
            currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: global::pelriTia.MobileApp.Forms.AppSettings.Current));

            // The spans render as "Total (X)", where X is the bound currency code.
            var totalText = new FormattedString();
            totalText.Spans.Add(new Span { Text = "Total" });
            totalText.Spans.Add(new Span { Text = " " });
            totalText.Spans.Add(new Span { Text = "(" });
            totalText.Spans.Add(currencySpan);
            totalText.Spans.Add(new Span { Text = ")" });

            var totalLabel = new Label
            {
                Style = ResolveStaticResource("TitleLabelStyle") as Style,
                Margin = new Thickness(10.0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FormattedText = totalText
            };
            Grid.SetColumn(totalLabel, 2);
            Grid.SetRow(totalLabel, 0);
            headerGrid.Children.Add(totalLabel);

            var separator = new BoxView
            {
                HeightRequest = 1.0,
                BackgroundColor = Color.LightGray
            };
            Grid.SetColumn(separator, 0);
            Grid.SetRow(separator, 1);
            // Spanning all three columns makes the line run under every title in the second row.
            Grid.SetColumnSpan(separator, 3);
            headerGrid.Children.Add(separator);

            return headerGrid;
        }

        /// <summary>
        /// Returns the first match found, so a parent entry hides an application entry with the
        /// same key; null if nothing matches or no application exists.
        /// </summary>
        private object ResolveStaticResource(string key) {
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    // Entries that are not VisualElements are skipped.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;
            return null;
        }
    }
}
