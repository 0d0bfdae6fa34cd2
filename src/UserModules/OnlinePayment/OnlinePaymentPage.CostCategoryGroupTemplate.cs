/*
 * Builds a DataTemplate for a cost-category group row that shows a group name on the left and a
 * total on the right. Each label binds by property name to the item's binding context, which
 * supplies CostCategoryGroupName, TotalString and FontAttributes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OnlinePaymentPage
{
	private static DataTemplate CreateCostCategoryGroupTemplate()
	{
		// The factory lambda runs for each item the template renders, so every row gets its own
		// labels and grid.
		return new DataTemplate(() =>
		{
			var groupNameLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = 25d,
				FontFamily = ""
			};
			groupNameLabel.SetBinding(Label.TextProperty, "CostCategoryGroupName");
			// Both labels bind FontAttributes to the same source property, so the name and the
			// total always share one style.
			groupNameLabel.SetBinding(Label.FontAttributesProperty, "FontAttributes");
			Grid.SetRow(groupNameLabel, 0);
			Grid.SetColumn(groupNameLabel, 0);

			var totalLabel = new Label
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = 25d,
				FontFamily = ""
			};
			totalLabel.SetBinding(Label.TextProperty, "TotalString");
			totalLabel.SetBinding(Label.FontAttributesProperty, "FontAttributes");
			Grid.SetRow(totalLabel, 0);
			Grid.SetColumn(totalLabel, 1);

			// Two star columns split the width equally, and the single Auto row sizes itself to
			// the 25-unit labels.
			var grid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto }
				},
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			grid.Children.Add(groupNameLabel);
			grid.Children.Add(totalLabel);

			var row = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			row.Children.Add(grid);
			return row;
		});
	}
}
