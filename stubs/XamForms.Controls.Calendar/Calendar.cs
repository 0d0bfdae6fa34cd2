// Stand-in for XamForms.Controls.Calendar's month calendar (XamForms.Enhanced.Calendar, not served
// on NuGet): the month of StartDate with arrows to the months around it and a button a day; a tap
// on a day selects it and runs DateCommand with the date. The colours and borders it is given are
// kept but not drawn: the phone stand-in shows text only.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class Calendar : StackLayout
    {
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(Calendar), DateTime.Today,
            propertyChanged: (bindable, oldValue, newValue) => ((Calendar)bindable).ShowMonth());
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay);
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Calendar));
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(Calendar), Color.Default);

        readonly Label _title = new Label { HorizontalTextAlignment = TextAlignment.Center };
        readonly Grid _days = new Grid();

        public Calendar()
        {
            var previous = new Button { Text = "<" };
            previous.Clicked += (sender, e) => StartDate = StartDate.AddMonths(-1);
            var next = new Button { Text = ">" };
            next.Clicked += (sender, e) => StartDate = StartDate.AddMonths(1);
            var title = new StackLayout { Orientation = StackOrientation.Horizontal };
            title.Children.Add(previous);
            title.Children.Add(_title);
            title.Children.Add(next);
            Children.Add(title);
            Children.Add(_days);
            ShowMonth();
        }

        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public ICommand DateCommand
        {
            get => (ICommand)GetValue(DateCommandProperty);
            set => SetValue(DateCommandProperty, value);
        }

        public Color SelectedBackgroundColor
        {
            get => (Color)GetValue(SelectedBackgroundColorProperty);
            set => SetValue(SelectedBackgroundColorProperty, value);
        }

        public DayOfWeek StartDay { get; set; } = DayOfWeek.Sunday;
        /// <summary>
        /// These two are ignored here. The stub shows no weekday names and no week numbers, which
        /// the library draws when they are set.
        /// </summary>
        public bool ShowNumberOfWeek { get; set; }
        public bool WeekdaysShow { get; set; }
        public FontAttributes TitleLabelFontAttributes { get => _title.FontAttributes; set => _title.FontAttributes = value; }
        public Color DisabledBorderColor { get; set; }
        public Color DatesTextColor { get; set; }
        public Color DatesTextColorOutsideMonth { get; set; }
        public Color DatesBackgroundColorOutsideMonth { get; set; }
        public Color DisabledTextColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color BorderColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color DatesBackgroundColor { get; set; }
        public int SelectedBorderWidth { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color TitleLeftArrowTextColor { get; set; }
        public Color TitleRightArrowTextColor { get; set; }

        void ShowMonth()
        {
            if (_days == null)
                return;
            var first = new DateTime(StartDate.Year, StartDate.Month, 1);
            _title.Text = first.ToString("MMMM yyyy");
            _days.Children.Clear();
            int offset = ((int)first.DayOfWeek - (int)StartDay + 7) % 7;
            // Only the days of StartDate's month get a button. The library also fills the cells
            // before and after them with days of the months around it, coloured by the
            // OutsideMonth settings.
            for (var day = first; day.Month == first.Month; day = day.AddDays(1))
            {
                var date = day;
                var button = new Button { Text = date.Day.ToString() };
                button.Clicked += (sender, e) =>
                {
                    SelectedDate = date;
                    if (DateCommand?.CanExecute(date) == true)
                        DateCommand.Execute(date);
                };
                int cell = offset + date.Day - 1;
                _days.Children.Add(button, cell % 7, cell / 7);
            }
        }
    }
}
