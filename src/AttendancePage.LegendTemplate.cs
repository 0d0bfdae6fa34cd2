using pelriTia.MobileApp.Forms;
#if __IOS__
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
#endif
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace pelriTia.MobileApp.Views
{
	public partial class AttendancePage : ContentPageBase<AttendanceForm>
	{
		private DataTemplate CreateLegendItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					Margin = new Thickness(0),
					Padding = new Thickness(10),
					RowSpacing = 0,
					ColumnSpacing = 0
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var colorBox = new BoxView
				{
					HeightRequest = 10,
					WidthRequest = 10,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					CornerRadius = new CornerRadius(5)
				};
				colorBox.SetBinding(VisualElement.BackgroundColorProperty, "color");
				Grid.SetRow(colorBox, 0);
				Grid.SetColumn(colorBox, 0);
				grid.Children.Add(colorBox);

				var percentageLabel = new Label
				{
					Style = FindStyle("DescriptionLabelStyle"),
					Margin = new Thickness(5, 0, 0, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					FontAttributes = FontAttributes.Bold
				};
				percentageLabel.SetBinding(Label.TextProperty, "CountPercentage", stringFormat: "{0}%");
				Grid.SetRow(percentageLabel, 0);
				Grid.SetColumn(percentageLabel, 1);
				grid.Children.Add(percentageLabel);

				var nameLabel = new Label
				{
					Style = FindStyle("DescriptionLabelStyle"),
					Margin = new Thickness(5, 0, 0, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					FontFamily = "MontserratRegular",
					FontSize = 13
				};
				nameLabel.SetBinding(Label.TextProperty, "name");
				Grid.SetRow(nameLabel, 1);
				Grid.SetColumn(nameLabel, 1);
				grid.Children.Add(nameLabel);

				return grid;
			});
		}

		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value as Style;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as Style;
			return null;
		}
	}
}
