/*
 * Builds, in code, the view tree for one marks item: a bordered, tappable header row, followed by
 * a nested list of sub-courses. The header shows the curriculum name with its bounds, the result,
 * a letter, an arrow and an effort value. Bindings with no source read the item's own binding
 * context, while those given root as source read the page's view model. The nested list gets its
 * own template, whose loader receives this level's parent array with the new template, list and
 * outer layout placed in front. FindResource supplies resources and converters, checking the root
 * element's resources before the application's.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.DailyMarks;

public partial class DailyMarksPage : ContentPage
{
	private sealed partial class MarksTemplateLoader
	{
		/// <summary>
		/// Builds a new tree on every call and caches nothing, so each item gets its own views.
		/// </summary>
		internal object LoadDataTemplate()
		{
			StackLayout result = new StackLayout
			{
				Padding = new Thickness(5.0, 5.0, 5.0, 0.0),
				Spacing = 0.0,
				VerticalOptions = LayoutOptions.Start
			};

			Frame frame = new Frame
			{
				CornerRadius = 5f,
				Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
				HasShadow = false,
				Padding = new Thickness(5.0, 0.0, 5.0, 0.0),
				VerticalOptions = LayoutOptions.Center
			};
			// The border color is looked up while the template is built, so a missing BorderColor
			// key throws from FindResource and no item can be created.
			frame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));

			TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
			// The command is taken from the page's view model through root's BindingContext, while
			// the "." parameter binding passes the tapped item itself, so the command knows which
			// entry was tapped.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ExpandClickCommand", source: root));
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			frame.GestureRecognizers.Add(tapGestureRecognizer);

			Grid headerGrid = new Grid
			{
				VerticalOptions = LayoutOptions.Center
			};
			// There is one fixed row of 50 units. Columns 1 and 2 split the leftover width 0.6 to
			// 0.25, so 340 spare units become 240 and 100, while columns 0 and 3 size to their
			// content.
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50.0) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.25, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			Label curriculumLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetColumn(curriculumLabel, 1);
			// Produces text such as "Name ( 1 - 10 )" from the curriculum name and the lower and
			// higher bounds, with the literal spans supplying the brackets and the dash.
			FormattedString formattedString = new FormattedString();
			Span curriculumSpan = new Span();
			curriculumSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.CurriculumName"));
			formattedString.Spans.Add(curriculumSpan);
			formattedString.Spans.Add(new Span { Text = " ( " });
			Span lowerBoundSpan = new Span();
			lowerBoundSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.ElementPropertiesModel.LowerBound"));
			formattedString.Spans.Add(lowerBoundSpan);
			formattedString.Spans.Add(new Span { Text = " - " });
			Span higherBoundSpan = new Span();
			higherBoundSpan.SetBinding(Span.TextProperty, new Binding("ParentMarksData.ElementPropertiesModel.HigherBound"));
			formattedString.Spans.Add(higherBoundSpan);
			formattedString.Spans.Add(new Span { Text = " )" });
			curriculumLabel.FormattedText = formattedString;
			headerGrid.Children.Add(curriculumLabel);

			Grid resultGrid = new Grid
			{
				ColumnSpacing = -5.0,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(resultGrid, 2);
			resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			resultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			Label resultLabel = new Label
			{
				Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// F2 fixes two decimals, so a bound result of 7.5 shows as 7.50.
			resultLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.ResultModel.Result", stringFormat: "{0:F2}"));
			resultGrid.Children.Add(resultLabel);

			Label letterLabel = new Label
			{
				Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
				BackgroundColor = Colors.LightGreen,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			letterLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.ResultModel.Letter"));
			Grid.SetColumn(letterLabel, 1);
			// Visibility follows the entry model's UseTextBox flag, not anything in the result
			// model.
			letterLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("MarksEntryModel.UseTextBox"));
			resultGrid.Children.Add(letterLabel);

			CachedImage arrowImage = new CachedImage();
			arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ParentMarksData.ArrowImageSource"));
			Grid.SetColumn(arrowImage, 2);
			// The arrow is shown only when the converter turns the sub-course count into true.
			arrowImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("SubCourseList.Count", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));
			arrowImage.HorizontalOptions = LayoutOptions.EndAndExpand;
			arrowImage.VerticalOptions = LayoutOptions.CenterAndExpand;
			arrowImage.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
			arrowImage.Scale = 0.8;
			resultGrid.Children.Add(arrowImage);
			headerGrid.Children.Add(resultGrid);

			Label effortLabel = new Label();
			effortLabel.SetBinding(Label.TextProperty, new Binding("ParentMarksData.EffortsResultModel.Result"));
			Grid.SetColumn(effortLabel, 3);
			// The flag is read from the page's view model through root, so every item shows or
			// hides its effort value together.
			effortLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsEffortVisible", source: root));
			effortLabel.Margin = new Thickness(0.0, 0.0, 10.0, 0.0);
			effortLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			effortLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
			headerGrid.Children.Add(effortLabel);

			frame.Content = headerGrid;
			result.Children.Add(frame);

			CollectionView subCourseView = new CollectionView();
			subCourseView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("SubCourseList", BindingMode.OneWay));
			subCourseView.VerticalOptions = LayoutOptions.Start;
			subCourseView.BackgroundColor = Colors.White;
			subCourseView.SelectionMode = SelectionMode.None;
			subCourseView.Margin = new Thickness(10.0, 5.0, 10.0, 0.0);
			subCourseView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
			// The sub-course list stays in the tree but is hidden unless IsExpandMode is true, so
			// expanding or collapsing does not rebuild it.
			subCourseView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ParentMarksData.IsExpandMode"));

			DataTemplate subCourseTemplate = new DataTemplate();
			// The parent values are shifted right by three, and slots 0 to 2 take the new
			// template, the list and the outer layout. With two inherited values the array has
			// five entries, and the inherited values sit at indices 3 and 4.
			object[] itemParents = new object[parentValues.Length + 3];
			Array.Copy(parentValues, 0, itemParents, 3, parentValues.Length);
			itemParents[0] = subCourseTemplate;
			itemParents[1] = subCourseView;
			itemParents[2] = result;
			jb subCourseItem = new jb();
			subCourseItem.parentValues = itemParents;
			subCourseItem.root = root;
			// Passing the method itself, not its result, defers building each sub-course item
			// until the list asks for one.
			subCourseTemplate.LoadTemplate = new Func<object>(subCourseItem.LoadDataTemplate);
			subCourseView.ItemTemplate = subCourseTemplate;
			result.Children.Add(subCourseView);
			return result;
		}

		private object FindResource(string key)
		{
			// A page-level resource wins over an application resource with the same key. If
			// neither has the key, the method throws instead of returning null.
			if (root is VisualElement element && element.Resources.TryGetValue(key, out object pageValue))
			{
				return pageValue;
			}
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
			{
				return appValue;
			}
			throw new KeyNotFoundException("StaticResource not found for key " + key);
		}
	}
}
