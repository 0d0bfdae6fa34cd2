/*
 * Builds one list row per attendance detail. Each row is a bordered frame that stacks the period,
 * type, date, an excused or not-excused label and the comment, each bound to the row's item.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
	public partial class AttendancePage : ContentPageBase<AttendanceForm>
	{
		/// <summary>
		/// A row of the attendance details: the type (after its period where the school marks by
		/// period), the date, whether it was excused, and the comment.
		/// </summary>
		private object LoadAttendanceDetailsItemTemplate()
		{
			var periodLabel = new Label { Style = FindStyle("TitleLabelStyle") };
			periodLabel.SetBinding(Label.TextProperty, "PeriodName");
			// With the page as the source, visibility follows the view model's IsPeriodVisible, so
			// it is the same for every row.
			periodLabel.SetBinding(IsVisibleProperty, new Binding("BindingContext.IsPeriodVisible", source: this));
			var typeLabel = new Label { Style = FindStyle("TitleLabelStyle") };
			typeLabel.SetBinding(Label.TextProperty, "AttendanceType");
			var dateLabel = new Label { Style = FindStyle("DateLabelStyle") };
			dateLabel.SetBinding(Label.TextProperty, "AttendanceDateFormatted");
			var excusedLabel = new Label { Text = "Excused", Style = FindStyle("DateLabelStyle") };
			excusedLabel.SetBinding(IsVisibleProperty, "IsExcused");
			var notExcusedLabel = new Label { Text = "Not Excused", Style = FindStyle("DateLabelStyle") };
			// Both excused labels bind IsExcused, and this one goes through
			// ReverseBoolValueConverter, so the two show in opposite cases.
			notExcusedLabel.SetBinding(IsVisibleProperty, new Binding("IsExcused", converter: new ReverseBoolValueConverter()));
			var commentLabel = new Label { Style = FindStyle("DescriptionLabelStyle") };
			// A null Comments shows the TargetNullValue text; otherwise a comment of "late" shows
			// as "Comment : late".
			commentLabel.SetBinding(Label.TextProperty, new Binding("Comments", stringFormat: "Comment : {0}") { TargetNullValue = "No comments available" });
			// A ViewCell is returned because the list's DataTemplate calls this method once for
			// each row and needs a cell.
			return new ViewCell
			{
				View = new Frame
				{
					BorderColor = (Color)Application.Current.Resources["BorderColor"],
					CornerRadius = 5,
					HasShadow = false,
					Padding = new Thickness(10),
					Content = new StackLayout { Spacing = 4, Children = { periodLabel, typeLabel, dateLabel, excusedLabel, notExcusedLabel, commentLabel } }
				}
			};
		}
	}
}
