/*
 * Builds the list cell for one tax receipt in code: three labels stacked in a one-column grid,
 * wrapped in a bordered frame and a padded stack. Styles and colors come from a resource lookup
 * that checks the page first, then the application. Every binding except the currency has no
 * explicit source, so it reads from the cell's binding context.
 */
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

/// <summary>
/// Tax receipt view class
/// </summary>
public partial class TaxReceiptView
{
    #region Templates

    /// <summary>
    ///     Builds the cell that shows a single tax receipt
    /// </summary>
    private ViewCell CreateTaxReceiptCell()
    {
        // The "as Style" cast leaves Style null when the key is missing or holds another type, so
        // the label keeps its default look.
        var studentLabel = new Label
        {
            Style = GetResource("TitleLabelStyle") as Style
        };
        studentLabel.SetBinding(Label.TextProperty, new Binding("StudentNameAndGrade"));
        Grid.SetRow(studentLabel, 0);
        Grid.SetColumn(studentLabel, 0);

        var groupLabel = new Label
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            Style = GetResource("DescriptionLabelStyle") as Style
        };
        groupLabel.SetBinding(Label.TextProperty, new Binding("GroupName"));
        Grid.SetRow(groupLabel, 1);
        Grid.SetColumn(groupLabel, 0);

        var currencySpan = new Span();
        // The currency binds to AppSettings.Current instead of the row, so every cell shows the
        // same code.
        currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));

        var amountSpan = new Span();
        amountSpan.SetBinding(Span.TextProperty, new Binding("Amount"));

        // Spans render in order, so currency "USD" with amount 120 reads "Total  (USD) : 120",
        // with two spaces after "Total".
        var totalText = new FormattedString();
        totalText.Spans.Add(new Span { Text = "Total " });
        totalText.Spans.Add(new Span { Text = " " });
        totalText.Spans.Add(new Span { Text = "(" });
        totalText.Spans.Add(currencySpan);
        totalText.Spans.Add(new Span { Text = ") : " });
        totalText.Spans.Add(amountSpan);

        var totalLabel = new Label
        {
            FormattedText = totalText
        };
        Grid.SetRow(totalLabel, 2);
        Grid.SetColumn(totalLabel, 0);

        // The single star column gives the group label the full width, so its tail truncation
        // happens at the cell edge.
        var grid = new Grid
        {
            RowSpacing = 8,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        grid.Children.Add(studentLabel);
        grid.Children.Add(groupLabel);
        grid.Children.Add(totalLabel);

        // BorderColor uses a direct cast, which throws if "BorderColor" resolves to null or to a
        // non-Color value.
        var frame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(10, 5, 10, 5),
            BorderColor = (Color)GetResource("BorderColor"),
            IsClippedToBounds = true,
            BackgroundColor = Color.White,
            Content = grid
        };

        var stack = new StackLayout
        {
            Padding = new Thickness(5, 5, 5, 5)
        };
        stack.Children.Add(frame);

        return new ViewCell
        {
            View = stack
        };
    }

    /// <summary>
    ///     Looks up a resource on the page, then in the application
    /// </summary>
    private object GetResource(string key)
    {
        // A page-level key shadows the same key in the application resources.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            return appValue;

        return null;
    }

    #endregion

}
