/*
 * Builds, in code, the list cell that shows one teacher resource entry. LoadDataTemplate creates a
 * new four-row, two-column grid of labels, action icons, a status badge and an attachment link,
 * binds most of them to the row item's properties, and wraps the grid in a bordered frame inside a
 * ViewCell. Styles, colours and converters are looked up in the owning page's resources first,
 * then in the application's, and a missing key throws. Tap gestures bind their command to a
 * command on the page's binding context and pass the tapped row's item as the parameter.
 */
using FFImageLoading.Forms;
using System.Collections.Generic;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources
{
	public partial class TeacherResourcesPage
	{
		private sealed partial class ResourceCellTemplate
		{
			/// <summary>
			/// The owning page serves as the binding source for every tap command and as the first
			/// resource dictionary searched by FindResource.
			/// </summary>
			private readonly TeacherResourcesPage page;

			internal ResourceCellTemplate(TeacherResourcesPage page)
			{
				this.page = page;
			}

			/// <summary>
			/// Each call builds an entirely new view tree, so no control is shared between cells.
			/// Any missing style or converter key makes FindResource throw here, at cell creation,
			/// not later at render time.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var editImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Margin = new Thickness(10, 0, 0, 0),
					Aspect = Aspect.AspectFit,
					HeightRequest = 20,
					WidthRequest = 20,
					DownsampleToViewSize = true,
					Source = ImageSource.FromFile("edit.png")
				};
				Grid.SetRow(editImage, 0);
				// The cell's own binding context is the row item, so the command is reached
				// through the page's BindingContext instead. The item itself travels as the
				// command parameter.
				editImage.GestureRecognizers.Add(CreateTapGesture("BindingContext.EditClickCommand"));

				var deleteImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					Margin = new Thickness(15, 0, 0, 0),
					HeightRequest = 20,
					WidthRequest = 20,
					Aspect = Aspect.AspectFit,
					DownsampleToViewSize = true,
					Source = ImageSource.FromFile("delete_bin_icon.png")
				};
				Grid.SetRow(deleteImage, 0);
				deleteImage.GestureRecognizers.Add(CreateTapGesture("BindingContext.DeleteClickCommand"));

				var actionsLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					Spacing = 0
				};
				// Row 0, column 1 places the edit and delete icons to the right of the title,
				// which takes column 0.
				Grid.SetRow(actionsLayout, 0);
				Grid.SetColumn(actionsLayout, 1);
				actionsLayout.Children.Add(editImage);
				actionsLayout.Children.Add(deleteImage);

				var titleLabel = new Label();
				titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
				titleLabel.Style = (Style)FindResource("TitleLabelStyle");
				titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
				titleLabel.FontAttributes = FontAttributes.Bold;
				titleLabel.FontFamily = "";
				Grid.SetRow(titleLabel, 0);
				Grid.SetColumn(titleLabel, 0);

				var userNameLabel = new Label
				{
					Margin = new Thickness(5, 0, 0, 0),
					Style = (Style)FindResource("DescriptionLabelStyle"),
					VerticalOptions = LayoutOptions.StartAndExpand
				};
				userNameLabel.SetBinding(Label.TextProperty, new Binding("UserName"));
				Grid.SetColumn(userNameLabel, 0);

				var createdByLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Margin = new Thickness(0, 5, 0, 0),
					Padding = new Thickness(0)
				};
				// This row spans both columns. The status frame is added to the grid later and
				// sits in row 1, column 1, so it lies over the right-hand part of this row.
				Grid.SetRow(createdByLayout, 1);
				Grid.SetColumn(createdByLayout, 0);
				Grid.SetColumnSpan(createdByLayout, 2);
				createdByLayout.Children.Add(CreateCaptionLabel("Created by :"));
				createdByLayout.Children.Add(userNameLabel);

				var statusLabel = new Label
				{
					FontSize = 12,
					LineBreakMode = LineBreakMode.TailTruncation,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));

				var statusFrame = new Frame
				{
					CornerRadius = 5,
					Margin = new Thickness(10, 5, 0, 0),
					HasShadow = false,
					IsClippedToBounds = true,
					BorderColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					Padding = new Thickness(10, 1, 10, 1),
					Content = statusLabel
				};
				Grid.SetRow(statusFrame, 1);
				Grid.SetColumn(statusFrame, 1);

				var dateLabel = new Label
				{
					Style = (Style)FindResource("DateLabelStyle"),
					VerticalOptions = LayoutOptions.EndAndExpand
				};
				dateLabel.SetBinding(Label.TextProperty, new Binding("Date"));
				// The label's text comes from Date, but its visibility comes from
				// FormattedComplaintDate passed through the converter.
				dateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("FormattedComplaintDate", converter: (IValueConverter)FindResource("VisiblityConverter")));

				var dateLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 5,
					Margin = new Thickness(0, 5, 0, 0),
					Padding = new Thickness(0)
				};
				Grid.SetRow(dateLayout, 2);
				Grid.SetColumn(dateLayout, 0);
				Grid.SetColumnSpan(dateLayout, 2);
				dateLayout.Children.Add(CreateCaptionLabel("Date :"));
				dateLayout.Children.Add(dateLabel);

				var curriculumLabel = new Label
				{
					Margin = new Thickness(5, 0, 0, 0),
					Style = (Style)FindResource("DescriptionLabelStyle"),
					VerticalOptions = LayoutOptions.StartAndExpand
				};
				curriculumLabel.SetBinding(Label.TextProperty, new Binding("CurriculumName"));
				Grid.SetColumn(curriculumLabel, 0);

				var courseLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 5,
					Margin = new Thickness(0, 5, 0, 0),
					Padding = new Thickness(0)
				};
				Grid.SetRow(courseLayout, 3);
				Grid.SetColumn(courseLayout, 0);
				Grid.SetColumnSpan(courseLayout, 2);
				// The whole course row, caption included, appears only when the item's
				// IsCourseVisible is true.
				courseLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourseVisible"));
				courseLayout.Children.Add(CreateCaptionLabel("Course :"));
				courseLayout.Children.Add(curriculumLabel);

				var attachmentSpan = new Span
				{
					TextDecorations = TextDecorations.Underline,
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span)),
					Style = (Style)FindResource("TitleLabelStyle")
				};
				// The count is formatted into the span's text: for example, a list of 3 files
				// gives "Attachments (3)". Tapping the span, not the whole label, fires the
				// attachment command.
				attachmentSpan.SetBinding(Span.TextProperty, new Binding("AttachmentFileList.Count", stringFormat: "Attachments ({0})"));
				attachmentSpan.GestureRecognizers.Add(CreateTapGesture("BindingContext.AttachmentClickCommand"));

				var attachmentLabel = new Label
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					Margin = new Thickness(0, 5, 0, 0),
					FormattedText = new FormattedString { Spans = { attachmentSpan } }
				};
				// Row 2, column 1 overlays the right side of the date row, which spans both
				// columns.
				Grid.SetRow(attachmentLabel, 2);
				Grid.SetColumn(attachmentLabel, 1);
				// Visibility follows the attachment count through the converter, so the link can
				// be hidden for some counts.
				attachmentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentFileList.Count", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));

				// All rows size to their content. The columns divide the remaining width 0.55 to
				// 0.45: with 200 units free, the left column gets 110 and the right gets 90.
				var grid = new Grid
				{
					RowSpacing = 5,
					Padding = new Thickness(5, 2, 5, 5),
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto }
					},
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) }
					}
				};
				// Children are drawn in the order they are added, so later entries such as the
				// status frame and the attachment label appear above the full-width rows they
				// overlap.
				grid.Children.Add(actionsLayout);
				grid.Children.Add(titleLabel);
				grid.Children.Add(createdByLayout);
				grid.Children.Add(statusFrame);
				grid.Children.Add(dateLayout);
				grid.Children.Add(courseLayout);
				grid.Children.Add(attachmentLabel);

				var frame = new Frame
				{
					CornerRadius = 5,
					HasShadow = false,
					BorderColor = (Color)FindResource("BorderColor"),
					Padding = new Thickness(5),
					IsClippedToBounds = true,
					Content = grid
				};

				// The outer padding leaves a gap around each bordered frame, which keeps adjacent
				// cells visually apart.
				var container = new StackLayout { Padding = new Thickness(5) };
				container.Children.Add(frame);

				return new ViewCell { View = container };
			}

			/// <summary>
			/// All captions share the title style, forced to bold, so they stand apart from the
			/// description-styled values beside them.
			/// </summary>
			private Label CreateCaptionLabel(string text)
			{
				return new Label
				{
					Text = text,
					Style = (Style)FindResource("TitleLabelStyle"),
					FontAttributes = FontAttributes.Bold,
					FontFamily = ""
				};
			}

			/// <summary>
			/// Only the command binding gets an explicit source (the page). The "." parameter
			/// binding resolves against the recognizer's own binding context, which it takes from
			/// the element it is attached to, so the parameter is the row item.
			/// </summary>
			private TapGestureRecognizer CreateTapGesture(string commandPath)
			{
				var tapGesture = new TapGestureRecognizer();
				tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: page));
				tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				return tapGesture;
			}

			/// <summary>
			/// Only the page's own dictionary is checked before the application's, so a key defined
			/// in both resolves to the page's value. When neither dictionary has the key, the
			/// exception names it.
			/// </summary>
			private object FindResource(string key)
			{
				if (page.Resources != null && page.Resources.TryGetValue(key, out var value))
				{
					return value;
				}
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				{
					return value;
				}
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
