/*
 * Builds, in code, the row template for a list of cost categories: each row is a fixed-height,
 * three-column grid of centered labels bound to an item's Index, CostCategoryGroupName and Total.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TaxReceiptView
{
    private static DataTemplate CreateCostCategoryTemplate()
    {
        // The factory delegate is called for each new cell, so every row gets its own grid and
        // labels.
        return new DataTemplate(CreateCostCategoryCell);
    }

    private static ViewCell CreateCostCategoryCell()
    {
        // Star widths split the width left after the two 10-unit gaps in a 2:5:3 ratio.
        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
            },
            ColumnSpacing = 10,
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(60) }
            }
        };

        grid.Children.Add(CreateCellLabel(new Binding("Index")), 0, 0);
        grid.Children.Add(CreateCellLabel(new Binding("CostCategoryGroupName")), 1, 0);
        // F2 renders Total with two decimals, so 12.5 shows as "12.50".
        grid.Children.Add(CreateCellLabel(new Binding("Total", stringFormat: "{0:F2}")), 2, 0);

        return new ViewCell { View = grid };
    }

    private static Label CreateCellLabel(BindingBase textBinding)
    {
        var label = new Label
        {
            Margin = new Thickness(10),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Center
        };
        // The binding path resolves against the cell's BindingContext, which is the list item for
        // that row.
        label.SetBinding(Label.TextProperty, textBinding);
        return label;
    }
}
