/*
 * Builds the page that lists student submissions in code rather than markup: a header, then a grid
 * holding a class picker, a search box, a submitted-only checkbox and the student list, placed in
 * rows 0 to 3. The controls bind by name to properties and commands on the page's binding context,
 * and several colours follow AppSettings.Current. EventToCommandBehavior turns checkbox and text
 * changes into commands.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class ViewSubmissionsPage : ContentPageBase<ViewSubmissionsForm>
{
    public ViewSubmissionsPage()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
        NavigationPage.SetHasNavigationBar(this, false);

        var rootGrid = new Grid
        {
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
            BackgroundColor = Color.WhiteSmoke
        };

        var header = new ContentView
        {
            ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamHeader"],
            BackgroundColor = Color.White,
            HeightRequest = 40
        };
        Grid.SetRow(header, 0);
        Grid.SetColumn(header, 0);
        rootGrid.Children.Add(header);

        var contentGrid = new Grid
        {
            Margin = new Thickness(15, 10, 15, 0),
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
        };
        Grid.SetRow(contentGrid, 1);
        Grid.SetColumn(contentGrid, 0);

        var mainGrid = new Grid
        {
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
        };
        Grid.SetRow(mainGrid, 0);
        Grid.SetColumn(mainGrid, 0);

        // Class selection
        var classGrid = new Grid
        {
            Padding = new Thickness(0),
            IsClippedToBounds = true
        };
        Grid.SetRow(classGrid, 0);
        Grid.SetColumn(classGrid, 0);
        classGrid.SetBinding(IsVisibleProperty, new Binding("IsAcademicYearsVisible"));

        var classPicker = new Picker
        {
            Title = "Select Class",
            Style = (Style)Application.Current.Resources["PickerFontStyle"],
            BackgroundColor = Color.White,
            TextColor = Color.Gray,
            ItemDisplayBinding = new Binding("."),
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        classPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ClassList"));
        classPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedClass"));
        classGrid.Children.Add(classPicker);

        var dropdownImage = new Image
        {
            Source = ImageSource.FromFile("dropdown_gray_picker"),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 20,
            HeightRequest = 20,
            Margin = new Thickness(0, 0, 10, 0)
        };
        classGrid.Children.Add(dropdownImage);
        mainGrid.Children.Add(classGrid);

        // Submitted only filter
        var submittedOnlyLayout = new StackLayout
        {
            Margin = new Thickness(0, 10, 0, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Padding = new Thickness(0)
        };
        Grid.SetRow(submittedOnlyLayout, 2);
        Grid.SetColumn(submittedOnlyLayout, 0);
        submittedOnlyLayout.SetBinding(IsVisibleProperty, new Binding("IsSubmittedOnlyVisible"));

        var submittedOnlyCheckBox = new CheckBox
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HeightRequest = 25
        };
        submittedOnlyCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSubmittedOnly", BindingMode.TwoWay));
        VisualStateManager.SetVisualStateGroups(submittedOnlyCheckBox, new VisualStateGroupList
        {
            new VisualStateGroup
            {
                Name = "CommonStates11",
                States =
                {
                    new VisualState
                    {
                        Name = "Normal11",
                        Setters =
                        {
                            new Setter { Property = CheckBox.ColorProperty, Value = Application.Current.Resources["LightGrayColor"] }
                        }
                    },
                    new VisualState
                    {
                        Name = "IsChecked",
                        Setters =
                        {
                            new Setter { Property = CheckBox.ColorProperty, Value = new Binding("Settings.ThemeColor", source: AppSettings.Current) }
                        }
                    }
                }
            }
        });

        var checkedChangedBehavior = new EventToCommandBehavior
        {
            EventName = "CheckedChanged"
        };
        checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("IsSubmittedCheckboxChangeCommand"));
        checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
        submittedOnlyCheckBox.Behaviors.Add(checkedChangedBehavior);
        submittedOnlyLayout.Children.Add(submittedOnlyCheckBox);

        var submittedOnlyLabel = new Label
        {
            Text = "Submitted Only",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HeightRequest = 25,
            VerticalTextAlignment = TextAlignment.Center
        };
        submittedOnlyLayout.Children.Add(submittedOnlyLabel);
        mainGrid.Children.Add(submittedOnlyLayout);

        // Search
        var searchFrame = new Frame
        {
            CornerRadius = 5,
            Margin = new Thickness(0, 10, 0, 0),
            HasShadow = false,
            Padding = new Thickness(0),
            BorderColor = (Color)Application.Current.Resources["BorderColor"],
            HeightRequest = 40
        };
        Grid.SetRow(searchFrame, 1);
        Grid.SetColumn(searchFrame, 0);

        var searchGrid = new Grid
        {
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) }
            }
        };

        var searchEntry = new NoUnderlineEntry
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HeightRequest = 40,
            Style = (Style)Application.Current.Resources["EntryFontStyle"],
            Margin = new Thickness(5, 0, 0, 0)
        };
        Grid.SetRow(searchEntry, 0);
        Grid.SetColumn(searchEntry, 0);
        searchEntry.SetBinding(Entry.TextProperty, new Binding("SearchText"));

        var textChangedBehavior = new EventToCommandBehavior();
        textChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SearchClickCommand"));
        searchEntry.Behaviors.Add(textChangedBehavior);
        searchGrid.Children.Add(searchEntry);

        var searchIcon = new Label
        {
            Text = "\uF002",
            FontFamily = "FontAwesomeSolid",
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(0, 0, 10, 0),
            FontSize = 23
        };
        Grid.SetRow(searchIcon, 0);
        Grid.SetColumn(searchIcon, 1);
        searchIcon.SetBinding(Label.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        searchGrid.Children.Add(searchIcon);

        searchFrame.Content = searchGrid;
        mainGrid.Children.Add(searchFrame);

        // Students
        var studentListView = new ListView(ListViewCachingStrategy.RetainElement)
        {
            HasUnevenRows = true,
            VerticalOptions = LayoutOptions.FillAndExpand,
            SeparatorVisibility = SeparatorVisibility.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            BackgroundColor = (Color)Application.Current.Resources["ListViewBackgroundColor"],
            ItemTemplate = new DataTemplate(LoadSubmissionItemTemplate)
        };
        Grid.SetRow(studentListView, 3);
        studentListView.SetBinding(ListView.ItemsSourceProperty, new Binding("AgendaClassStudentList", BindingMode.TwoWay));
        mainGrid.Children.Add(studentListView);

        contentGrid.Children.Add(mainGrid);
        rootGrid.Children.Add(contentGrid);

        Content = rootGrid;
    }

    /// <summary>
    /// One student: the name and class, whether and when they submitted, and the names of the
    /// files they handed in.
    /// </summary>
    private object LoadSubmissionItemTemplate()
    {
        var row = new StackLayout { Padding = new Thickness(0, 5), Spacing = 2 };
        var name = new Label { Style = (Style)Application.Current.Resources["TitleLabelStyle"] };
        name.SetBinding(Label.TextProperty, new Binding("StudentName"));
        row.Children.Add(name);
        var className = new Label();
        className.SetBinding(Label.TextProperty, new Binding("ClassName"));
        row.Children.Add(className);
        var submitted = new Label();
        // A null SubmittedDate shows "Not submitted"; a set date shows "Submitted" followed by the
        // day, abbreviated month and four-digit year.
        submitted.SetBinding(Label.TextProperty, new Binding("SubmittedDate", stringFormat: "Submitted {0:dd MMM yyyy}") { TargetNullValue = "Not submitted" });
        row.Children.Add(submitted);
        var files = new StackLayout();
        files.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("AttachmentList"));
        // Each attachment gets its own label, and an empty list adds none.
        BindableLayout.SetItemTemplate(files, new DataTemplate(() =>
        {
            var file = new Label();
            file.SetBinding(Label.TextProperty, new Binding("DisplayName"));
            return file;
        }));
        row.Children.Add(files);
        // The ListView's template must return a Cell, so the layout is wrapped in a ViewCell.
        return new ViewCell { View = row };
    }
}
