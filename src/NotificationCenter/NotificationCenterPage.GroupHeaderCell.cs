/*
 * Builds, in code, the view cell used as a list group header: a small colored circle followed by a
 * label such as "Pending (3) ". The bindings resolve against the cell's binding context, reading
 * Key, ChildListItemCount and ParentItem.WorkTypeColor. Styles, colors and the converter come from
 * FindTemplateResource.
 */
using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
	public partial class NotificationCenterPage : ContentPageBase<Forms.UserModules.NotificationCenter.NotificationCenterForm>
	{
		private ViewCell CreateGroupHeaderCell()
		{
			var colorIndicator = new StackLayout();
			// If the converter key is not found, the cast yields null and the binding uses no
			// converter.
			colorIndicator.SetBinding(VisualElement.BackgroundColorProperty,
				new Binding("ParentItem.WorkTypeColor", converter: (IValueConverter)FindTemplateResource("ColorCodeConverter")));

			// 28x28 with corner radius 14 makes a circle. Clipping keeps the indicator's
			// background inside it, and Scale 0.4 draws it about 11 units wide (28 × 0.4 = 11.2).
			var colorFrame = new Frame
			{
				HeightRequest = 28,
				WidthRequest = 28,
				CornerRadius = 14,
				Padding = new Thickness(0),
				Scale = 0.4,
				Margin = new Thickness(0),
				HasShadow = false,
				IsClippedToBounds = true,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Content = colorIndicator
			};

			var keySpan = new Span();
			keySpan.SetBinding(Span.TextProperty, "Key");
			var countSpan = new Span();
			countSpan.SetBinding(Span.TextProperty, "ChildListItemCount");

			var formattedText = new FormattedString();
			formattedText.Spans.Add(keySpan);
			formattedText.Spans.Add(new Span { Text = " (" });
			formattedText.Spans.Add(countSpan);
			formattedText.Spans.Add(new Span { Text = ") " });

			var titleLabel = new Label
			{
				FontSize = 16,
				Padding = new Thickness(0),
				Style = (Style)FindTemplateResource("DescriptionLabelStyle"),
				FontFamily = "MontserratSemiBold",
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FormattedText = formattedText
			};

			var content = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0
			};
			// Column 1 is the star column. Nothing is placed in the Auto column 0.
			Grid.SetColumn(content, 1);
			content.Children.Add(colorFrame);
			content.Children.Add(titleLabel);

			var grid = new Grid
			{
				ColumnSpacing = 10,
				Margin = new Thickness(0, 0, 0, 0),
				Padding = new Thickness(0, 0, 0, 0),
				BackgroundColor = (Color)FindTemplateResource("BorderColor")
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.Children.Add(content);

			return new ViewCell { View = grid };
		}

		private object FindTemplateResource(string key)
		{
			// Page resources are checked first, so they take precedence over application-wide
			// ones. The method returns null when neither has the key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
