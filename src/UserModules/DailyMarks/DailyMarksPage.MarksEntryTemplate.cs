/*
 * Builds in code the row view for one element in the marks entry list. The view is a two-row grid:
 * a rounded frame holding a four-column content grid, with a one-pixel separator beneath it. The
 * visual pieces bind to the row's element model, and its LevelNo drives the indent and text colour
 * through converters looked up by resource key. The marks column switches between a numeric result
 * and a letter through data triggers, and the effort column's visibility follows a flag on the
 * page's own binding context.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.DailyMarks;

public partial class DailyMarksPage : ContentPage
{
#region Template_MarksEntry
	//one element row of the marks entry list, bound to an element model
	private Grid LoadMarksEntryTemplate()
	{
		// If neither resource dictionary holds this key, the value is null and the span colour
		// bindings pass LevelNo through unconverted.
		var levelColorConverter = GetConverter("LevelNoToColorConverter");

		var eleRow = new Grid
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = new GridLength(1) }
			}
		};

		// Nothing is placed in column 0, so it leaves a fixed 15-unit gap. Columns 1 and 2 split
		// the remaining star space 0.55 to 0.15, about 79% to 21%, after column 3 sizes to the
		// effort label.
		var eleStack = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(15) },
				new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) },
				new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) },
				new ColumnDefinition { Width = GridLength.Auto }
			},
			VerticalOptions = LayoutOptions.FillAndExpand
		};

		var eleType = new Frame
		{
			CornerRadius = 5,
			Margin = new Thickness(5, 0, 5, 0),
			HasShadow = false,
			Padding = new Thickness(5, 0, 5, 0),
			VerticalOptions = LayoutOptions.FillAndExpand,
			BorderColor = Colors.Transparent,
			HeightRequest = 40
		};

		var eleTypeResult = new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			FormattedText = new FormattedString
			{
				Spans =
				{
					CreateLevelSpan(levelColorConverter, path: "ElementName"),
					CreateLevelSpan(levelColorConverter, text: " ( "),
					CreateLevelSpan(levelColorConverter, path: "ElementPropertiesModel.LowerBound"),
					CreateLevelSpan(levelColorConverter, text: " - "),
					CreateLevelSpan(levelColorConverter, path: "ElementPropertiesModel.HigherBound"),
					CreateLevelSpan(levelColorConverter, text: " )")
				}
			}
		};
		eleTypeResult.SetBinding(View.MarginProperty, new Binding("LevelNo", converter: GetConverter("LevelNoToIntendConverter")));
		eleTypeResult.SetBinding(Label.TextColorProperty, new Binding("LevelNo", converter: GetConverter("LevelNoToColorConverter")));
		Grid.SetColumn(eleTypeResult, 1);

		/* Begin - Elements Triggers on Visual Elements */
		var marksEntry = new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		Grid.SetColumn(marksEntry, 2);
		// The two triggers cover both values of UseTextBox. When it is true, a result of 7.5 shows
		// as "7.50"; when it is false, the letter shows. Any other value sets no text.
		marksEntry.Triggers.Add(new DataTrigger(typeof(Label))
		{
			Binding = new Binding("MarksEntryModel.UseTextBox"),
			Value = true,
			Setters =
			{
				new Setter
				{
					Property = Label.TextProperty,
					Value = new Binding("ResultModel.Result", stringFormat: "{0:F2}")
				}
			}
		});
		marksEntry.Triggers.Add(new DataTrigger(typeof(Label))
		{
			Binding = new Binding("MarksEntryModel.UseTextBox"),
			Value = false,
			Setters =
			{
				new Setter
				{
					Property = Label.TextProperty,
					Value = new Binding("ResultModel.Letter")
				}
			}
		});
		/* End - Elements Triggers on Visual Elements */

		var eleEffortResult = new Label
		{
			Margin = new Thickness(0, 0, 10, 0),
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
		};
		eleEffortResult.SetBinding(Label.TextProperty, new Binding("EffortsResultModel.Result"));
		// With source set to this, the path resolves against the page rather than the row's
		// element, so one page-level flag shows or hides the effort column in every row.
		eleEffortResult.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsEffortVisible", source: this));
		Grid.SetColumn(eleEffortResult, 3);

		//in one element stack row
		eleStack.Children.Add(eleTypeResult);
		eleStack.Children.Add(marksEntry);
		eleStack.Children.Add(eleEffortResult);

		eleType.Content = eleStack;
		eleRow.Children.Add(eleType);

		var separator = new BoxView
		{
			HeightRequest = 1,
			BackgroundColor = Colors.LightGray,
			VerticalOptions = LayoutOptions.Center
		};
		// Row 1 is fixed at height 1, matching the separator's requested height.
		Grid.SetRow(separator, 1);
		eleRow.Children.Add(separator);

		return eleRow;
	}

	private static Span CreateLevelSpan(IValueConverter levelColorConverter, string text = null, string path = null)
	{
		var span = new Span();
		// A path takes precedence over literal text; with neither given, the span's text stays
		// null.
		if (path != null)
			span.SetBinding(Span.TextProperty, new Binding(path));
		else
			span.Text = text;
		span.SetBinding(Span.TextColorProperty, new Binding("LevelNo", converter: levelColorConverter));
		return span;
	}

	private IValueConverter GetConverter(string key)
	{
		// Page resources are searched first, so a page key shadows an application key of the same
		// name. A resource that is not an IValueConverter yields null.
		if (Resources.TryGetValue(key, out var value)
			|| (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value)))
			return value as IValueConverter;

		return null;
	}
	#endregion
}
