/*
 * Builds the attendance filter screen in code: a three-column grid holding a date picker, two
 * option check boxes, grade, class, period and course pickers, each with an error label, and a
 * search button. Every control binds by path to the page's binding context, so values, visibility
 * flags and commands come from that object. The class, period and course cells take their grid row
 * and column from bindings, not fixed numbers. Picker, date and check box events reach commands
 * through behaviours whose converters are looked up in _converters, so that dictionary must be
 * filled before any behaviour is created.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class StudentAttendanceFilterPage : ContentPageBase<StudentAttendanceFilterForm>
    {
        /// <summary>
        /// Holds the event-argument converters by key; it is also set as the container's Resources.
        /// </summary>
        private ResourceDictionary _converters;
        /// <summary>
        /// Three star columns (0.45, 0.01 as a gap, 0.45) and nine auto-height rows; it must exist
        /// before AddBoundCell adds to it.
        /// </summary>
        private Grid _filterGrid;

        public StudentAttendanceFilterPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The search button is added with left 0, right 3, top 8, bottom 9, so it spans all three
        /// columns of the last row.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Safe Area";
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            _converters = new ResourceDictionary
            {
                { "SelectedIndexChangedConverter", new SelectedIndexChangedConverter() },
                { "CheckedChangedConverter", new CheckedChangedConverter() },
                { "DateChangedEventConverter", new DateChangedEventConverter() }
            };

            _filterGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(20, 15, 20, 20),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.01, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) }
                }
            };
            for (int row = 0; row < 9; row++)
            {
                _filterGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Date
            _filterGrid.Children.Add(CreateTitleLabel("Date", new Thickness(3, 0, 0, 0), new Thickness(0)), 0, 0);

            var datePicker = new CustomDatePicker
            {
                Style = (Style)FindAppResource("DatePickerFontStyle"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            datePicker.SetBinding(DatePicker.DateProperty, "SelectedDate");
            datePicker.SetBinding(DatePicker.MaximumDateProperty, "MaxDate");
            datePicker.Behaviors.Add(CreateEventBehavior("DateSelected", "DateSelectionChangeCommand", "DateChangedEventConverter"));

            var dateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreatePickerFrame(datePicker),
                    new CachedImage
                    {
                        Source = "Calendar_icon.png",
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Aspect = Aspect.AspectFit,
                        WidthRequest = 30,
                        HeightRequest = 30
                    }
                }
            };
            _filterGrid.Children.Add(dateRow, 0, 1);

            _filterGrid.Children.Add(CreateErrorLabel("It's Holiday today!", new Thickness(3, 0, 0, 10), "IsHolidayDateVisible"), 0, 2);

            // Options
            var electiveCheckBox = CreateCheckBox("IsElective");
            electiveCheckBox.Behaviors.Add(CreateEventBehavior("CheckedChanged", "ElectiveCheckboxChangeCommand", "CheckedChangedConverter"));
            _filterGrid.Children.Add(CreateOptionRow(electiveCheckBox, "Elective"), 2, 0);

            var arabicCheckBox = CreateCheckBox("IsArabic");
            _filterGrid.Children.Add(CreateOptionRow(arabicCheckBox, "Name In Arabic"), 2, 1);

            // Grade
            _filterGrid.Children.Add(CreateTitleLabel("Grade", new Thickness(3, 5, 0, 0), new Thickness(0, 5, 0, 0)), 0, 3);
            var gradePicker = CreatePicker("Select Grade", "GradeList", "SelectedGrade", "GradePickerChangeCommand");
            _filterGrid.Children.Add(CreatePickerFrame(gradePicker), 0, 4);
            _filterGrid.Children.Add(CreateErrorLabel("Please select grade", new Thickness(3, 0, 0, 10), "IsGradeErrVisible"), 0, 5);

            // Class
            AddBoundCell(CreateTitleLabel("Class", new Thickness(3, 5, 0, 0), new Thickness(0, 5, 0, 0)), "GridClassLabelRow", "GridClassColumn");
            var classPicker = CreatePicker("Select Class", "ClassList", "SelectedClass", "ClassPickerChangeCommand");
            AddBoundCell(CreatePickerFrame(classPicker), "GridClassPickerRow", "GridClassColumn");
            AddBoundCell(CreateErrorLabel("Please select class", new Thickness(3, 0, 0, 10), "IsClassErrVisible"), "GridClassErrorRow", "GridClassColumn");

            // Period
            AddBoundCell(CreateTitleLabel("Period", new Thickness(3, 5, 0, 0), new Thickness(0, 10, 0, 0)), "GridPeriodLabelRow", "GridPeriodColumn");
            var periodPicker = CreatePicker("Select Period", "PeriodList", "SelectedPeriod", null);
            AddBoundCell(CreatePickerFrame(periodPicker), "GridPeriodPickerRow", "GridPeriodColumn");
            AddBoundCell(CreateErrorLabel("Please select period", new Thickness(3, 0, 0, 0), "IsPeriodErrVisible"), "GridPeriodErrorRow", "GridPeriodColumn");

            // Course
            AddBoundCell(CreateTitleLabel("Course", new Thickness(3, 0, 0, 0), new Thickness(0, 10, 0, 0)), "GridCourseLabelRow", "GridCourseColumn");
            var coursePicker = CreatePicker("Select Course", "CourseList", "SelectedCourse", "CoursePickerChangeCommand");
            AddBoundCell(CreatePickerFrame(coursePicker), "GridCoursePickerRow", "GridCourseColumn");
            AddBoundCell(CreateErrorLabel("Please select course", new Thickness(3, 0, 0, 0), "IsCourseErrVisible"), "GridCourseErrorRow", "GridCourseColumn");

            // Search
            var searchButton = new Button
            {
                Text = "Search",
                TextColor = Color.White,
                Margin = new Thickness(0, 30, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 5
            };
            searchButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            searchButton.SetBinding(Button.CommandProperty, "SearchClickCommand");
            _filterGrid.Children.Add(searchButton, 0, 3, 8, 9);

            var header = new ContentView
            {
                ControlTemplate = (ControlTemplate)FindAppResource("BeamHeader"),
                BackgroundColor = Color.White
            };

            var body = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children = { header, _filterGrid }
            };

            var container = new StackLayout
            {
                Resources = _converters,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)FindAppResource("BorderColor"),
                Children = { body }
            };

            Content = new Grid
            {
                Children = { container }
            };
        }

        /// <summary>
        /// Grid.Row and Grid.Column both default to 0, so the view sits in the top-left cell until
        /// its bindings resolve.
        /// </summary>
        private void AddBoundCell(View view, string rowPath, string columnPath)
        {
            view.SetBinding(Grid.RowProperty, rowPath);
            view.SetBinding(Grid.ColumnProperty, columnPath);
            _filterGrid.Children.Add(view);
        }

        /// <summary>
        /// The margin depends on the platform; on platforms other than Android and iOS it is zero.
        /// </summary>
        private Label CreateTitleLabel(string text, Thickness androidMargin, Thickness iosMargin)
        {
            return new Label
            {
                Text = text,
                Style = (Style)FindAppResource("TitleLabelStyle"),
                VerticalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = PlatformThickness(androidMargin, iosMargin)
            };
        }

        private Label CreateErrorLabel(string text, Thickness margin, string visiblePath)
        {
            var label = new Label
            {
                Text = text,
                Margin = margin,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.Red,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            // The label shows only while the bound flag is true.
            label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return label;
        }

        /// <summary>
        /// Each item is shown by its ItemName property; a null commandPath adds no behaviour, as
        /// for the period picker.
        /// </summary>
        private PickerWithBorder CreatePicker(string title, string itemsPath, string selectedPath, string commandPath)
        {
            var picker = new PickerWithBorder
            {
                Title = title,
                Style = (Style)FindAppResource("PickerFontStyle"),
                ItemDisplayBinding = new Binding("ItemName"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Gray,
                BackgroundColor = Color.White
            };
            picker.SetValue(PickerWithBorder.ImageProperty, "dropdown_gray_picker");
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            if (commandPath != null)
            {
                picker.Behaviors.Add(CreateEventBehavior("SelectedIndexChanged", commandPath, "SelectedIndexChangedConverter"));
            }
            return picker;
        }

        /// <summary>
        /// Zero padding and clipping let the rounded corners trim the wrapped control.
        /// </summary>
        private static Frame CreatePickerFrame(View content)
        {
            return new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                IsClippedToBounds = true,
                CornerRadius = 5f,
                Content = content
            };
        }

        private EventToCommandBehavior CreateEventBehavior(string eventName, string commandPath, string converterKey)
        {
            var behavior = new EventToCommandBehavior();
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, eventName);
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, commandPath);
            // The key must already be in _converters, or the lookup fails.
            behavior.Converter = (IValueConverter)_converters[converterKey];
            return behavior;
        }

        private static CheckBox CreateCheckBox(string checkedPath)
        {
            var checkBox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 25
            };
            // Two-way binding pushes the user's tick back to the bound flag.
            checkBox.SetBinding(CheckBox.IsCheckedProperty, checkedPath, BindingMode.TwoWay);

            // An unticked box takes the light gray resource colour.
            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter { Property = CheckBox.ColorProperty, Value = FindAppResource("LightGrayColor") });

            var checkedState = new VisualState { Name = "IsChecked" };
            // The setter value is a binding, so a ticked box follows the theme colour in the app
            // settings.
            checkedState.Setters.Add(new Setter { Property = CheckBox.ColorProperty, Value = new Binding("Settings.ThemeColor", source: AppSettings.Current) });

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(normalState);
            commonStates.States.Add(checkedState);
            VisualStateManager.GetVisualStateGroups(checkBox).Add(commonStates);

            return checkBox;
        }

        private static StackLayout CreateOptionRow(CheckBox checkBox, string text)
        {
            return new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Padding = new Thickness(0),
                Children =
                {
                    checkBox,
                    new Label
                    {
                        Text = text,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HeightRequest = 25,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                }
            };
        }

        /// <summary>
        /// Returns the Android or iOS margin for the running platform; any other platform gets
        /// default(Thickness), which is zero on all sides.
        /// </summary>
        private static Thickness PlatformThickness(Thickness android, Thickness ios)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return ios;
                default:
                    return default(Thickness);
            }
        }

        private static object FindAppResource(string key)
        {
            // Reads application-wide resources, so Application.Current must be set before the page
            // is built.
            return Application.Current.Resources[key];
        }
    }
}
