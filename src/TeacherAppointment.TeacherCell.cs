/*
 * Builds in code the list cell that shows one teacher on the appointment page: a white bordered
 * frame around a two-row grid holding the teacher's name, a courses line and a request button.
 * Styles, the converter and the border colour come through FindResource, which tries the page's
 * own resources before the application's. Text and the command parameter bind to the cell's row
 * item, while the command itself comes from the page's binding context, so that context must
 * expose RequestAppointmentClickCommand.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
    {
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
        {
        /// <summary>
        /// A page-level resource wins over an application-level one with the same key; a key
        /// missing from both is left to the application dictionary's indexer.
        /// </summary>
        private object FindResource(string key)
            {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                {
                return value;
                }
            return Application.Current.Resources[key];
            }

        /// <summary>
        /// Returns a new cell on every call; bindings given no source resolve against the row item
        /// the list assigns to the cell.
        /// </summary>
        private ViewCell CreateTeacherCell()
            {
            var teacherNameLabel = new Label();
            teacherNameLabel.SetBinding(Label.TextProperty, new Binding("TeacherName"));
            Grid.SetRow(teacherNameLabel, 0);
            teacherNameLabel.Style = (Style)FindResource("TitleLabelStyle");
            Grid.SetColumn(teacherNameLabel, 0);
            teacherNameLabel.MaxLines = 1;
            teacherNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
            teacherNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;

            var coursesLabel = new Label();
            coursesLabel.SetBinding(Label.TextProperty, new Binding("StudentCourses"));
            Grid.SetRow(coursesLabel, 1);
            Grid.SetColumn(coursesLabel, 0);
            Grid.SetColumnSpan(coursesLabel, 2);
            // Font attributes follow IsHeadOfSection through the converter resource, and the cast
            // assumes that resource is an IValueConverter.
            coursesLabel.SetBinding(Label.FontAttributesProperty,
                new Binding("IsHeadOfSection", converter: (IValueConverter)FindResource("BooleanToFontWeightConverter")));
            coursesLabel.Style = (Style)FindResource("DescriptionLabelStyle");
            coursesLabel.VerticalOptions = LayoutOptions.EndAndExpand;

            var requestButton = new Button
                {
                Text = "Request"
                };
            // With the page as source, the path reaches the page's view model rather than the row
            // item, and "." hands the row item itself to the command as its parameter.
            requestButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RequestAppointmentClickCommand", source: this));
            requestButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            requestButton.HorizontalOptions = LayoutOptions.EndAndExpand;
            requestButton.VerticalOptions = LayoutOptions.StartAndExpand;
            requestButton.TextColor = Color.White;
            requestButton.WidthRequest = 80d;
            requestButton.HeightRequest = 30d;
            requestButton.Padding = new Thickness(5d, 0d, 5d, 0d);
            // The background is bound to the shared settings object instead of set once, so it can
            // follow theme colour changes.
            requestButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            requestButton.CornerRadius = 4;

            var buttonLayout = new StackLayout();
            Grid.SetRow(buttonLayout, 0);
            Grid.SetColumn(buttonLayout, 1);
            buttonLayout.Children.Add(requestButton);

            var grid = new Grid
                {
                RowSpacing = 2d
                };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Star widths 0.6 and 0.4 split the row about 60/40, with the name on the left and the
            // button on the right, while the courses label spans both columns.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });
            grid.Children.Add(teacherNameLabel);
            grid.Children.Add(coursesLabel);
            grid.Children.Add(buttonLayout);

            var frame = new Frame
                {
                CornerRadius = 5f,
                HasShadow = false,
                BackgroundColor = Color.White,
                BorderColor = (Color)FindResource("BorderColor"),
                Padding = new Thickness(10d),
                IsClippedToBounds = true,
                Content = grid
                };

            // The side margin of 10 plus padding of 5 keeps the frame inset from the list edges.
            var cellLayout = new StackLayout
                {
                Margin = new Thickness(10d, 0d, 10d, 0d),
                Padding = new Thickness(5d)
                };
            cellLayout.Children.Add(frame);

            return new ViewCell
                {
                View = cellLayout
                };
            }
        }
    }
