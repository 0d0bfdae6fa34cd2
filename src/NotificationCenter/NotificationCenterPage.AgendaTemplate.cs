/*
 * Builds in code the DataTemplate for the notification page's agenda list. Each row becomes a
 * ViewCell holding a bordered card with two frames: a header (curriculum name, cancellation text
 * or approval state, and an expand arrow) and a details frame (brief, teacher, attachment and link
 * counts). Text and visibility bind to the row's item. The tap commands and the teacher flag bind
 * to the BindingContext of an element found by name. Styles, colors and converters come through
 * GetResource, which checks the page's resources before the application's.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;

using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
	public partial class NotificationCenterPage : ContentPageBase<NotificationCenterForm>
	{
		/// <summary>
		/// The factory lambda runs whenever the list creates a cell, so every label, grid and
		/// gesture recognizer below is built per cell.
		/// </summary>
		private DataTemplate LoadDataTemplate()
		{
			return new DataTemplate(() =>
			{
				#region Grid
				var curriculumLabel = new Label
				{
					Style = GetResource<Style>("TitleLabelStyle"),
					FontSize = 14,
					Padding = new Thickness(0),
				};
				curriculumLabel.SetBinding(Label.TextProperty, new Binding("CurriculumName"));
				// CurriculumName drives both the text and the visibility, the latter through the
				// visiblityConverter resource.
				curriculumLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurriculumName", converter: GetResource<IValueConverter>("visiblityConverter")));
				Grid.SetRow(curriculumLabel, 0);
				Grid.SetColumn(curriculumLabel, 0);
				Grid.SetColumnSpan(curriculumLabel, 2);

				var cancelledLabel = new Label
				{
					TextColor = Color.Red,
				};
				cancelledLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleted"));
				// The path "." hands the whole item to AgendaCancellationTextConverter, so the
				// converter can read any of its properties.
				cancelledLabel.SetBinding(Label.TextProperty, new Binding(".", converter: GetResource<IValueConverter>("AgendaCancellationTextConverter")));
				// This label and approvalLayout both take row 1 across both columns. This label
				// shows on IsDeleted, and approvalLayout binds the same flag through
				// ReverseBoolValueConverter.
				Grid.SetRow(cancelledLabel, 1);
				Grid.SetColumn(cancelledLabel, 0);
				Grid.SetColumnSpan(cancelledLabel, 2);

				var approvedLabel = new Label
				{
					Text = "Approved",
					Style = GetResource<Style>("TitleLabelStyle"),
					TextColor = GetResource<Color>("ApprovedTextColor"),
				};
				approvedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsApproved"));

				var pendingLabel = new Label
				{
					Text = "Pending",
					Style = GetResource<Style>("TitleLabelStyle"),
					TextColor = GetResource<Color>("PendingTextColor"),
				};
				pendingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPending"));

				// Neither child sets a row or column, so both sit in cell 0,0 and overlap.
				// IsApproved and IsPending decide which one is seen.
				var approvalGrid = new Grid
				{
					Padding = new Thickness(0),
					Children =
					{
						approvedLabel,
						pendingLabel
					}
				};
				// ApprovalStatus hides the whole approval grid through visiblityConverter, on top
				// of the per-label flags.
				approvalGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ApprovalStatus", converter: GetResource<IValueConverter>("visiblityConverter")));

				var approvalLayout = new StackLayout
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Padding = new Thickness(0),
					Children =
					{
						approvalGrid
					}
				};
				approvalLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleted", converter: GetResource<IValueConverter>("ReverseBoolValueConverter")));
				Grid.SetRow(approvalLayout, 1);
				Grid.SetColumn(approvalLayout, 0);
				Grid.SetColumnSpan(approvalLayout, 2);

				var arrowTap = new TapGestureRecognizer();
				arrowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ArrowClickedCommand", source: FindByName("beamGroupedgendaList")));
				arrowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var arrowImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					Scale = 1.5,
				};
				// The arrow's image is item data through ArrowImageSource, so the item can swap it
				// when it expands or collapses.
				arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
				arrowImage.GestureRecognizers.Add(arrowTap);
				Grid.SetRow(arrowImage, 0);
				Grid.SetColumn(arrowImage, 1);

				// The star columns split the width left after the 10+10 padding. For example, 300
				// wide leaves 280, giving 168 for column 0 (0.6) and 112 for column 1 (0.4).
				var headerGrid = new Grid
				{
					RowSpacing = 1,
					Padding = new Thickness(10, 5, 10, 5),
					RowDefinitions =
					{
						new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
						new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
						new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
						new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
						new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
					},
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) }
					},
					Children =
					{
						curriculumLabel,
						cancelledLabel,
						approvalLayout,
						arrowImage
					}
				};
				Grid.SetRow(headerGrid, 0);
				Grid.SetColumn(headerGrid, 0);

				var headerFrame = new Frame
				{
					Padding = new Thickness(0),
					HasShadow = false,
					CornerRadius = 5,
					Content = headerGrid,
				};
				// This uses the same CurriculumName binding as curriculumLabel. The whole header
				// frame goes away when curriculumLabel would be hidden.
				headerFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurriculumName", converter: GetResource<IValueConverter>("visiblityConverter")));

				var briefLabel = new Label
				{
					Padding = new Thickness(0),
					Style = GetResource<Style>("DescriptionLabelStyle"),
				};
				briefLabel.SetBinding(Label.TextProperty, new Binding("AgendaBrief"));
				briefLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AgendaBrief", converter: GetResource<IValueConverter>("visiblityConverter")));
				Grid.SetRow(briefLabel, 0);
				Grid.SetColumn(briefLabel, 0);
				Grid.SetColumnSpan(briefLabel, 2);

				var teacherLabel = new Label
				{
					FontAttributes = Xamarin.Forms.FontAttributes.Bold,
					Style = GetResource<Style>("DateLabelStyle"),
					VerticalOptions = LayoutOptions.EndAndExpand,
				};
				teacherLabel.SetBinding(Label.TextProperty, new Binding("TeacherName"));
				// Visibility reads IsCreatorVisible from the BindingContext of the element named
				// notificationPage. One page-level flag shows or hides the teacher name in every
				// row.
				teacherLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsCreatorVisible", source: FindByName("notificationPage")));
				Grid.SetRow(teacherLabel, 1);
				Grid.SetColumn(teacherLabel, 0);

				var attachmentTap = new TapGestureRecognizer();
				// As with the arrow, the page context supplies the command and the tapped item
				// becomes its parameter.
				attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: FindByName("notificationPage")));
				attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var attachmentSpan = new Span
				{
					TextColor = GetResource<Color>("LightGrayColor"),
					TextDecorations = Xamarin.Forms.TextDecorations.Underline,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				};
				// The count is formatted into the text, so AttachmentCount 3 shows "Attachments
				// (3)".
				attachmentSpan.SetBinding(Span.TextProperty, new Binding("AttachmentCount", stringFormat: "Attachments ({0})"));
				// The recognizer is attached to the span rather than the label, so the tap belongs
				// to the underlined text.
				attachmentSpan.GestureRecognizers.Add(attachmentTap);

				var attachmentLabel = new Label
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					FormattedText = new FormattedString
					{
						Spans =
						{
							attachmentSpan
						}
					}
				};
				// intToBoolValueConverter turns the attachment count into the label's visibility.
				attachmentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: GetResource<IValueConverter>("intToBoolValueConverter")));
				Grid.SetRow(attachmentLabel, 1);
				Grid.SetColumn(attachmentLabel, 1);

				var linksTap = new TapGestureRecognizer();
				linksTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LinksClickCommand", source: FindByName("notificationPage")));
				linksTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

				var linksSpan = new Span
				{
					TextColor = GetResource<Color>("LightGrayColor"),
					TextDecorations = Xamarin.Forms.TextDecorations.Underline,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				};
				// WebsiteLinksCount 2 renders as "Links (2)". Tapping the span sends the item to
				// LinksClickCommand.
				linksSpan.SetBinding(Span.TextProperty, new Binding("WebsiteLinksCount", stringFormat: "Links ({0})"));
				linksSpan.GestureRecognizers.Add(linksTap);

				var linksLabel = new Label
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					FormattedText = new FormattedString
					{
						Spans =
						{
							linksSpan
						}
					}
				};
				linksLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("WebsiteLinksCount", converter: GetResource<IValueConverter>("intToBoolValueConverter")));
				Grid.SetRow(linksLabel, 2);
				Grid.SetColumn(linksLabel, 0);

				// Only one column is defined, yet the attachment label is put in column 1; the
				// grid adds the column it needs, so the teacher sits left and attachments right in
				// row 1, with links below in row 2.
				var detailsGrid = new Grid
				{
					Padding = new Thickness(10, 5, 10, 5),
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto }
					},
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Star }
					},
					Children =
					{
						briefLabel,
						teacherLabel,
						attachmentLabel,
						linksLabel
					}
				};

				// IsClippedToBounds keeps the details grid inside the 5-unit rounded corners.
				var detailsFrame = new Frame
				{
					CornerRadius = 5,
					Padding = new Thickness(0),
					HasShadow = false,
					IsClippedToBounds = true,
					Content = detailsGrid,
				};
				// AgendaDetailsVisibility binds with no converter, so the item must expose a bool.
				// The details frame shows or hides on its own while the header frame stays.
				detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("AgendaDetailsVisibility"));

				var cardLayout = new StackLayout
				{
					BackgroundColor = Color.WhiteSmoke,
					Children =
					{
						headerFrame,
						detailsFrame
					}
				};

				// The 1-unit padding keeps the WhiteSmoke card layout inset from the BorderColor
				// outline.
				var cardFrame = new Frame
				{
					CornerRadius = 0,
					HasShadow = false,
					BorderColor = GetResource<Color>("BorderColor"),
					Padding = new Thickness(1),
					IsClippedToBounds = true,
					Content = cardLayout,
				};

				var cardContainer = new StackLayout
				{
					Padding = new Thickness(2),
					Children =
					{
						cardFrame
					}
				};
				// Column 0 of contentView is Auto and has no children. The card in column 1 (star)
				// therefore gets all the width except the 4-unit right padding.
				Grid.SetColumn(cardContainer, 1);

				var contentView = new Grid
				{
					Padding = new Thickness(0, 0, 4, 0),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					},
					Children =
					{
						cardContainer
					}
				};
				#endregion
				// ListView templates must produce a Cell, so the layout is wrapped in a ViewCell.
				var view = new ViewCell
				{
					View = contentView,
				};
				return view;
			});
		}

		/// <summary>
		/// The page's Resources are tried first, so a page can override an app-level key. A key
		/// missing from both goes to the Application.Current.Resources indexer, which throws
		/// KeyNotFoundException. A value of the wrong type fails at the cast, including Color
		/// values, which must unbox to Color exactly.
		/// </summary>
		private T GetResource<T>(string key)
		{
			if (Resources.TryGetValue(key, out var value))
				return (T)value;
			return (T)Application.Current.Resources[key];
		}
	}
}
