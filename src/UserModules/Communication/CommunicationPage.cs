/*
 * Builds, in code, the view for one message row: a ViewCell holding a padded StackLayout, a Frame,
 * and a four-row, two-column Grid. Every visual property that varies is bound to the row's item,
 * and converters and styles are looked up by key. The two tap gestures instead bind to commands on
 * the BindingContext of the element named "communicationPage", passing the row item as the
 * parameter. Resources are searched in parentValues first and then in the application resources,
 * and named elements are searched in the _scope fields. A missing key or name throws
 * KeyNotFoundException while the row is being built.
 */
using System.Collections.Generic;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.Communication;

public partial class CommunicationPage : ContentPage
{
	private sealed partial class jm
	{
		internal object LoadDataTemplate()
		{
			// Resolved once, before any view is created, so that both tap recognizers can use it
			// as a binding source; if no scope holds the name, the row fails here.
			object communicationPage = FindReference("communicationPage");

			ViewCell cell = new ViewCell();
			// Gives the cell a NameScope of its own, apart from the page's scope.
			NameScope.SetNameScope(cell, new NameScope());

			StackLayout container = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 10),
				Padding = new Thickness(2, 2, 2, 2)
			};

			Frame frame = new Frame
			{
				CornerRadius = 5f,
				HasShadow = false,
				IsClippedToBounds = true,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5, 1, 10, 5),
				BorderColor = Colors.WhiteSmoke
			};
			// The Frame and the inner Grid (bound below) both take MessageBackgroundColor, so the
			// frame's padding strip and the grid area show the same color.
			frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MessageBackgroundColor"));

			Grid grid = new Grid
			{
				Margin = new Thickness(0, 0, 0, 0),
				Padding = new Thickness(0),
				RowSpacing = 0d,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("MessageBackgroundColor"));
			// Row 0 is a fixed 30-unit header; rows 1–3 (subject, brief, date) size to their
			// content.
			grid.RowDefinitions.Add(new RowDefinition(new GridLength(30)));
			grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
			// The columns split the width 0.75 to 0.25; for example, 400 units of width gives 300
			// for the header and 100 for the icons.
			grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.75, GridUnitType.Star)));
			grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.25, GridUnitType.Star)));

			// The header's three columns are auto, star and auto, holding the status icon, the
			// sender name and the message count; the middle column absorbs any spare width.
			Grid headerGrid = new Grid
			{
				Padding = new Thickness(0),
				ColumnDefinitions = new ColumnDefinitionCollection(
					new ColumnDefinition(GridLength.Auto),
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Auto)),
				RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star)),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(5, 0, 0, 0)
			};
			Grid.SetRow(headerGrid, 0);
			Grid.SetColumn(headerGrid, 0);

			CachedImage statusIcon = new CachedImage
			{
				Margin = new Thickness(0, 0, 2, 0),
				Scale = 0.4
			};
			Grid.SetRow(statusIcon, 0);
			Grid.SetColumn(statusIcon, 0);
			// The icon's image comes from IsPending through a converter, while its visibility
			// depends separately on IsSentMessageIconVisible.
			statusIcon.SetBinding(CachedImage.SourceProperty, new Binding("IsPending", converter: FindConverter("SentMessageStatusToIconConverter")));
			statusIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSentMessageIconVisible"));
			headerGrid.Children.Add(statusIcon);

			Label senderLabel = new Label
			{
				Margin = new Thickness(0, 0, 0, 0),
				Style = (Style)FindResource("TitleLabelStyle"),
				FontSize = 16d,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start
			};
			Grid.SetRow(senderLabel, 0);
			Grid.SetColumn(senderLabel, 1);
			// The text color is derived from IsRead. The same binding is repeated on the count,
			// subject, brief and date labels, so all text in the row follows the read state.
			senderLabel.SetBinding(Label.TextColorProperty, new Binding("IsRead", converter: FindConverter("TitleFontWeightConverter")));
			senderLabel.SetBinding(Label.TextProperty, new Binding("SenderName", converter: FindConverter("TruncateSenderNameConverter")));
			headerGrid.Children.Add(senderLabel);

			Label countLabel = new Label
			{
				Style = (Style)FindResource("TitleLabelStyle"),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				Margin = new Thickness(20, 0, 0, 0)
			};
			Grid.SetRow(countLabel, 0);
			Grid.SetColumn(countLabel, 2);
			countLabel.SetBinding(Label.TextColorProperty, new Binding("IsRead", converter: FindConverter("TitleFontWeightConverter")));
			// For example, a MessagesCount of 3 shows " (3)", with a leading space. Visibility
			// goes through IntToBoolValueConverter.
			countLabel.SetBinding(Label.TextProperty, new Binding("MessagesCount", stringFormat: " ({0})"));
			countLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MessagesCount", converter: FindConverter("IntToBoolValueConverter")));
			headerGrid.Children.Add(countLabel);
			grid.Children.Add(headerGrid);

			StackLayout iconsLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0d,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			// Placed in row 0, column 1, the narrow right-hand column, beside the header.
			Grid.SetRow(iconsLayout, 0);
			Grid.SetColumn(iconsLayout, 1);

			StackLayout attachmentLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0d,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};

			CachedImage attachmentIcon = new CachedImage
			{
				Source = Microsoft.Maui.Controls.ImageSource.FromFile("attachment_icon1.png"),
				HeightRequest = 15d,
				WidthRequest = 15d,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(0)
			};
			attachmentIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: FindConverter("IntToBoolValueConverter")));
			TapGestureRecognizer attachmentTap = new TapGestureRecognizer();
			// The row's own BindingContext is the message item, so the command is read from the
			// named page's BindingContext instead. The "." path on the next line passes the whole
			// row item as the parameter.
			attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: communicationPage));
			attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			attachmentIcon.GestureRecognizers.Add(attachmentTap);
			attachmentLayout.Children.Add(attachmentIcon);

			Label attachmentCountLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				Style = (Style)FindResource("AttachmentTextStyle"),
				Margin = new Thickness(0),
				FontSize = 15d
			};
			// For example, an AttachmentCount of 2 shows "(2)". The icon and this label share the
			// same visibility binding, so both appear or hide together.
			attachmentCountLabel.SetBinding(Label.TextProperty, new Binding("AttachmentCount", stringFormat: "({0})"));
			attachmentCountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: FindConverter("IntToBoolValueConverter")));
			attachmentLayout.Children.Add(attachmentCountLabel);
			iconsLayout.Children.Add(attachmentLayout);

			StackLayout circularIconLayout = new StackLayout
			{
				HeightRequest = 40d,
				WidthRequest = 40d
			};
			// The tap is attached to the 40×40 layout rather than to the 25×25 image, so the touch
			// area is larger than the visible icon.
			TapGestureRecognizer circularIconTap = new TapGestureRecognizer();
			circularIconTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CircularIconClickCommand", source: communicationPage));
			circularIconTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			circularIconLayout.GestureRecognizers.Add(circularIconTap);

			CachedImage circularIcon = new CachedImage
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HeightRequest = 25d,
				WidthRequest = 25d,
				Margin = new Thickness(0)
			};
			circularIcon.SetBinding(CachedImage.SourceProperty, new Binding("CircularImageSource"));
			circularIconLayout.Children.Add(circularIcon);
			iconsLayout.Children.Add(circularIconLayout);
			grid.Children.Add(iconsLayout);

			Label subjectLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(5, 0, 0, 0),
				LineBreakMode = LineBreakMode.WordWrap,
				MaxLines = 2,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				Style = (Style)FindResource("DescriptionLabelStyle"),
				FontSize = 16d,
				FontAttributes = FontAttributes.Bold
			};
			subjectLabel.SetBinding(Label.TextColorProperty, new Binding("IsRead", converter: FindConverter("TitleFontWeightConverter")));
			// Visibility is computed from MessageSubject through a converter, separately from the
			// text binding below.
			subjectLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MessageSubject", converter: FindConverter("VisiblityConverter")));
			Grid.SetRow(subjectLabel, 1);
			Grid.SetColumn(subjectLabel, 0);
			// Spanning both columns lets the subject use the full width beneath the header. It
			// wraps by word and is capped at two lines.
			Grid.SetColumnSpan(subjectLabel, 2);
			subjectLabel.SetBinding(Label.TextProperty, new Binding("MessageSubject"));
			grid.Children.Add(subjectLabel);

			Label briefLabel = new Label
			{
				Style = (Style)FindResource("DescriptionLabelStyle"),
				FontSize = 14d,
				Margin = new Thickness(5, 0, 0, 0)
			};
			briefLabel.SetBinding(Label.TextProperty, new Binding("MessageBrief"));
			briefLabel.SetBinding(Label.TextColorProperty, new Binding("IsRead", converter: FindConverter("TitleFontWeightConverter")));
			Grid.SetRow(briefLabel, 2);
			Grid.SetColumn(briefLabel, 0);
			Grid.SetColumnSpan(briefLabel, 2);
			grid.Children.Add(briefLabel);

			Label dateLabel = new Label
			{
				Style = (Style)FindResource("DateLabelStyle"),
				Margin = new Thickness(5, 0, 10, 2),
				VerticalTextAlignment = TextAlignment.Start,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start
			};
			// The displayed date text comes from SentDateFormatted after it passes through a
			// converter.
			dateLabel.SetBinding(Label.TextProperty, new Binding("SentDateFormatted", converter: FindConverter("TodaysDateTimeConverter")));
			Grid.SetRow(dateLabel, 3);
			Grid.SetColumn(dateLabel, 0);
			Grid.SetColumnSpan(dateLabel, 2);
			dateLabel.SetBinding(Label.TextColorProperty, new Binding("IsRead", converter: FindConverter("TitleFontWeightConverter")));
			grid.Children.Add(dateLabel);

			// Assembles the tree from the inside out (grid into frame, frame into container,
			// container into cell), and the finished cell is returned as the template's content.
			frame.Content = grid;
			container.Children.Add(frame);
			cell.View = container;
			return cell;
		}

		/// <summary>
		/// The resource is cast directly, so if the value under the key is not an IValueConverter,
		/// the cast throws InvalidCastException.
		/// </summary>
		private IValueConverter FindConverter(string key)
		{
			return (IValueConverter)FindResource(key);
		}

		/// <summary>
		/// Walks parentValues in order and skips any entry that is not an IResourcesProvider or
		/// whose resources have not been created; the first provider holding the key wins. Only
		/// after that does it fall back to Application.Current.Resources. If neither has the key,
		/// it throws.
		/// </summary>
		private object FindResource(string key)
		{
			foreach (object parent in parentValues)
			{
				if (parent is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out object value))
				{
					return value;
				}
			}
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object applicationValue))
			{
				return applicationValue;
			}
			throw new KeyNotFoundException($"StaticResource not found for key {key}");
		}

		private object FindReference(string name)
		{
			// Scopes are tried in this fixed order; a null scope yields null through the
			// null-conditional call and is passed over.
			foreach (INameScope scope in new INameScope[] { _scope81, _scope68, _scope45, _scope6, _scope0 })
			{
				object value = scope?.FindByName(name);
				// The first non-null match is returned, so a name found in an earlier scope hides
				// the same name in any later scope.
				if (value != null)
				{
					return value;
				}
			}
			throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
		}
	}
}
