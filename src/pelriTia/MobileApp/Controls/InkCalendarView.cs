/*
 * Draws one week of day buttons, Sunday to Saturday, around SelectedDate, under a header formatted
 * from HeaderText. ShowWeek rebuilds the header and all seven buttons. It runs at construction and
 * whenever SelectedDate, DateSelectionColor, MinimumDate or MaximumDate is set. Each button raises
 * DayClicked with its own date. The other styling properties and flags are read only during such a
 * redraw.
 */
using System;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Controls
{
    /// <summary>
    /// The calendar's week strip: the month (HeaderText) and one button a day of the week of
    /// SelectedDate; a tap on a day raises DayClicked. Days before MinimumDate are disabled when
    /// DisableDaysBelowMinimumDate is set, and days after MaximumDate always.
    /// </summary>
    public class InkCalendarView : StackLayout
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime), typeof(InkCalendarView), DateTime.Today,
            propertyChanged: (bindable, oldValue, newValue) => ((InkCalendarView)bindable).ShowWeek());
        public static readonly BindableProperty DateSelectionColorProperty = BindableProperty.Create(nameof(DateSelectionColor), typeof(Color), typeof(InkCalendarView), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((InkCalendarView)bindable).ShowWeek());

        readonly Label _header = new Label { FontAttributes = FontAttributes.Bold };
        readonly StackLayout _days = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 2 };
        /// <summary>
        /// With these defaults no day is outside the bounds, so every button starts enabled.
        /// </summary>
        DateTime _minimumDate = DateTime.MinValue;
        DateTime _maximumDate = DateTime.MaxValue;

        public event EventHandler<DayClickedEventArgs> DayClicked;

        public InkCalendarView()
        {
            Children.Add(_header);
            Children.Add(_days);
            ShowWeek();
        }

        public DateTime SelectedDate
        {
            get => (DateTime)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public Color DateSelectionColor
        {
            get => (Color)GetValue(DateSelectionColorProperty);
            set => SetValue(DateSelectionColorProperty, value);
        }

        public Color DateSelectionTextColor { get; set; } = Color.White;
        public string HeaderText { get; set; } = "{0:MMMM}";
        public bool HighlightCurrentDate { get; set; }
        public bool DisableDaysBelowMinimumDate { get; set; }
        public bool ShowMoveToTodayButton { get; set; }

        public double RowHeight
        {
            get => _days.HeightRequest;
            set => _days.HeightRequest = value;
        }

        public DateTime MinimumDate
        {
            get => _minimumDate;
            set { _minimumDate = value; ShowWeek(); }
        }

        public DateTime MaximumDate
        {
            get => _maximumDate;
            set { _maximumDate = value; ShowWeek(); }
        }

        void ShowWeek()
        {
            if (_days == null)
                return;
            // The selected date is the format argument, so with the default pattern the header
            // shows the month's full name in the current culture.
            _header.Text = string.Format(HeaderText, SelectedDate);
            // Every redraw discards the old buttons, and their click handlers with them, before
            // adding seven new ones.
            _days.Children.Clear();
            // Steps back by the day-of-week number, where Sunday is 0, to reach the week's Sunday.
            // For a Wednesday this goes back three days, and the loop then covers Sunday to
            // Saturday.
            var first = SelectedDate.Date.AddDays(-(int)SelectedDate.DayOfWeek);
            for (int i = 0; i < 7; i++)
            {
                var day = first.AddDays(i);
                var selected = day == SelectedDate.Date;
                // The bounds compare whole dates, so a bound with a time of day still enables its
                // own day. The lower bound counts only when DisableDaysBelowMinimumDate is true.
                var button = new Button
                {
                    Text = day.ToString("ddd d"),
                    IsEnabled = day <= MaximumDate.Date && !(DisableDaysBelowMinimumDate && day < MinimumDate.Date),
                    BackgroundColor = selected ? DateSelectionColor : Color.Transparent,
                    TextColor = selected ? DateSelectionTextColor : Color.Default,
                    FontAttributes = HighlightCurrentDate && day == DateTime.Today ? FontAttributes.Bold : FontAttributes.None
                };
                // day is declared inside the loop, so each handler captures its own date rather
                // than the last one.
                button.Clicked += (sender, e) => DayClicked?.Invoke(this, new DayClickedEventArgs(day));
                _days.Children.Add(button);
            }
        }
    }
}
