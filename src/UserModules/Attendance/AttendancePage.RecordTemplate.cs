/*
 * Builds in code the list cell for one attendance record: a padded, bordered frame holding a
 * three-row, two-column grid. Row 0 shows either the period name with the attendance type or the
 * type alone, chosen by the page's IsPeriodVisible flag. Row 1 pairs the formatted date with an
 * Excused or Not Excused marker. Row 2 shows the record's comment or a fixed placeholder. Styles
 * and converters come through FindResource, which searches the elements in parentValues first and
 * then the application's resources.
 */
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Attendance;

public partial class AttendancePage : ContentPage
{
	private sealed partial class AttendanceRecordTemplateLoader
	{
		internal object LoadDataTemplate()
		{
			// FirstOrDefault yields null when parentValues holds no AttendancePage, and that null
			// then becomes the source of both row-0 visibility bindings.
			var attendancePage = parentValues.OfType<AttendancePage>().FirstOrDefault();

			var cell = new ViewCell();

			var layout = new StackLayout();
			layout.Padding = new Thickness(5d);

			var frame = new Frame();
			frame.CornerRadius = 5f;
			frame.HasShadow = false;
			// SetValue accepts the untyped object that FindResource returns, so no cast to a
			// colour is needed here.
			frame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));
			frame.Padding = new Thickness(10d);
			frame.IsClippedToBounds = true;

			var grid = new Grid();
			grid.RowSpacing = 4d;
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// Star sizes split the width 70/30. For example, 300 units of width give 210 to the
			// date column and 90 to the excused marker.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.7d, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3d, GridUnitType.Star) });

			// Period and attendance type, shown when periods are visible
			var periodLabel = new Label();
			Grid.SetRow(periodLabel, 0);
			// The path goes through the page's BindingContext, so this visibility follows a
			// page-level flag rather than a property of the record bound to the cell.
			periodLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsPeriodVisible", source: attendancePage));
			Grid.SetColumn(periodLabel, 0);
			// A missing key, or a resource that is not a Style, leaves a null Style and therefore
			// default styling.
			periodLabel.Style = FindResource("TitleLabelStyle") as Style;
			Grid.SetColumnSpan(periodLabel, 2);
			var periodNameSpan = new Span();
			periodNameSpan.SetBinding(Span.TextProperty, new Binding("PeriodName"));
			var separatorSpan = new Span { Text = " - " };
			var attendanceTypeSpan = new Span();
			attendanceTypeSpan.SetBinding(Span.TextProperty, new Binding("AttendanceType"));
			var periodText = new FormattedString();
			periodText.Spans.Add(periodNameSpan);
			periodText.Spans.Add(separatorSpan);
			periodText.Spans.Add(attendanceTypeSpan);
			periodLabel.FormattedText = periodText;
			grid.Children.Add(periodLabel);

			// Attendance type alone, shown when periods are hidden
			var attendanceTypeLabel = new Label();
			Grid.SetRow(attendanceTypeLabel, 0);
			attendanceTypeLabel.SetBinding(Label.TextProperty, new Binding("AttendanceType"));
			// This label shares row 0 with the period label. It reads the same flag through the
			// converter keyed "ReverseBoolValueConverter", so these two bindings decide which
			// label shows.
			attendanceTypeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsPeriodVisible", converter: FindResource("ReverseBoolValueConverter") as IValueConverter, source: attendancePage));
			Grid.SetColumn(attendanceTypeLabel, 0);
			attendanceTypeLabel.Style = FindResource("TitleLabelStyle") as Style;
			Grid.SetColumnSpan(attendanceTypeLabel, 2);
			grid.Children.Add(attendanceTypeLabel);

			var dateLabel = new Label();
			dateLabel.SetBinding(Label.TextProperty, new Binding("AttendanceDateFormatted"));
			Grid.SetRow(dateLabel, 1);
			dateLabel.Style = FindResource("DateLabelStyle") as Style;
			Grid.SetColumn(dateLabel, 0);
			grid.Children.Add(dateLabel);

			var excusedLabel = new Label();
			excusedLabel.Text = "Excused";
			Grid.SetRow(excusedLabel, 1);
			Grid.SetColumn(excusedLabel, 1);
			excusedLabel.Style = FindResource("DateLabelStyle") as Style;
			// EndAndExpand pushes the marker to the right edge of its 30% column.
			excusedLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
			excusedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExcused"));
			grid.Children.Add(excusedLabel);

			var notExcusedLabel = new Label();
			notExcusedLabel.Text = "Not Excused";
			Grid.SetRow(notExcusedLabel, 1);
			Grid.SetColumn(notExcusedLabel, 1);
			notExcusedLabel.Style = FindResource("DateLabelStyle") as Style;
			notExcusedLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
			// Both markers sit in row 1, column 1. One reads IsExcused directly and the other
			// reads it through the reversing converter.
			notExcusedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExcused", converter: FindResource("ReverseBoolValueConverter") as IValueConverter));
			grid.Children.Add(notExcusedLabel);

			// Comment, shown when there is one
			var commentLabel = new Label();
			Grid.SetRow(commentLabel, 2);
			Grid.SetColumnSpan(commentLabel, 2);
			commentLabel.Style = FindResource("TitleLabelStyle") as Style;
			// Visibility comes from the Comments value through the converter keyed
			// "visiblityConverter". The placeholder below uses a different key for the same value.
			commentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Comments", converter: FindResource("visiblityConverter") as IValueConverter));
			Grid.SetColumn(commentLabel, 0);
			var commentTitleSpan = new Span();
			commentTitleSpan.Text = "Comment : ";
			commentTitleSpan.Style = FindResource("TitleLabelStyle") as Style;
			var commentSpan = new Span();
			commentSpan.SetBinding(Span.TextProperty, new Binding("Comments"));
			commentSpan.Style = FindResource("DescriptionLabelStyle") as Style;
			var commentText = new FormattedString();
			commentText.Spans.Add(commentTitleSpan);
			commentText.Spans.Add(commentSpan);
			commentLabel.FormattedText = commentText;
			grid.Children.Add(commentLabel);

			// Placeholder when there is no comment
			var commentNullLabel = new Label();
			Grid.SetRow(commentNullLabel, 2);
			Grid.SetColumnSpan(commentNullLabel, 2);
			commentNullLabel.Style = FindResource("TitleLabelStyle") as Style;
			commentNullLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Comments", converter: FindResource("ReverseVisiblityConverter") as IValueConverter));
			Grid.SetColumn(commentNullLabel, 0);
			var commentNullTitleSpan = new Span();
			commentNullTitleSpan.Text = "Comment : ";
			commentNullTitleSpan.Style = FindResource("TitleLabelStyle") as Style;
			var commentNullSpan = new Span();
			commentNullSpan.Text = "No comments available";
			commentNullSpan.Style = FindResource("DescriptionLabelStyle") as Style;
			var commentNullText = new FormattedString();
			commentNullText.Spans.Add(commentNullTitleSpan);
			commentNullText.Spans.Add(commentNullSpan);
			commentNullLabel.FormattedText = commentNullText;
			grid.Children.Add(commentNullLabel);

			// The assembly runs from the inside out: the grid goes into the frame, the frame into
			// the padded layout, and the layout becomes the cell's view.
			frame.Content = grid;
			layout.Children.Add(frame);
			cell.View = layout;
			// Each call builds a new element tree, so records never share controls.
			return cell;
		}

		/// <summary>
		/// Returns the first match in the order of parentValues, so an element's resource wins over
		/// an application resource with the same key. It returns null when nothing matches.
		/// </summary>
		private object FindResource(string key)
		{
			foreach (var element in parentValues.OfType<VisualElement>())
			{
				// Elements with no resource dictionary are skipped rather than queried.
				if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
					return value;
			}

			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
				return appValue;

			return null;
		}
	}
}
