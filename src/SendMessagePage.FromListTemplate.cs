/*
 * Builds the list-view row template: each row shows its item's ItemName and, when tapped, passes
 * that item to the page's FromListTappedCommand, with page resources looked up before app-wide
 * ones.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	public partial class SendMessagePage : ContentPageBase<SendMessageForm>
	{
		private DataTemplate CreateFromListItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var tapGesture = new TapGestureRecognizer();
				// Each row's binding context is its item, so the command is reached through
				// listView's context; "." then passes the row's own item as the parameter.
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FromListTappedCommand", source: listView));
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var itemLabel = new Label();
				itemLabel.SetBinding(Label.TextProperty, new Binding("ItemName"));
				itemLabel.TextColor = (Color)FindResource("GrayTextColor");
				itemLabel.Style = (Style)FindResource("DescriptionLabelStyle");

				var itemLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(5)
				};
				// The gesture sits on the padded layout rather than the label, so taps beside the
				// text also count.
				itemLayout.GestureRecognizers.Add(tapGesture);
				itemLayout.Children.Add(itemLabel);

				return new ViewCell { View = itemLayout };
			});
		}

		private object FindResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			// Only reached when the page has no such key.
			return Application.Current.Resources[key];
		}
	}
}
