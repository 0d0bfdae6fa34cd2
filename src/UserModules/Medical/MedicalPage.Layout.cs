/*
 * Builds the medical page's view tree in code: a four-row grid holding a header template, a
 * student-selection template, a content area with two tab buttons over two record sections, and a
 * footer with a search button and a footer-menu template. Bindings without a source resolve
 * against the page's BindingContext, and theme colours come from AppSettings.Current. Each tab
 * button raises its own command, and view-model flags then decide which section shows and how
 * opaque each button is. Resources are looked up by key at build time, and a missing key leaves
 * the property unset.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Medical;

public partial class MedicalPage : ContentPageBase<MedicalForm>
{
    /// <summary>
    /// Only the tab whose visibility flag is true shows its section; the other stays in the tree,
    /// hidden.
    /// </summary>
    public MedicalPage()
    {
        InitializeComponent();
        // The router sets the form after the tree is built. Bindings without an explicit source
        // pick it up from the page, so no binding needs to be re-created.
    }

    /// <summary>
    /// Searches only the application's dictionary, never the page's or rootGrid's own Resources, so
    /// the two converters added to rootGrid are not reachable through this method.
    /// </summary>
    private static object FindResource(string key)
    {
        var resources = Application.Current?.Resources;
        // Returns null when there is no running Application or the key is missing. Callers then
        // set null, which leaves that property without the resource.
        return resources != null && resources.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>
    /// Rows 0, 1 and 3 size to their content and row 2 takes whatever height is left, so the
    /// records area stretches and the footer stays at the bottom. The swipe command uses the page
    /// as its source with a BindingContext path, so it follows a context that is assigned after
    /// this method runs.
    /// </summary>
    private void InitializeComponent()
    {
        NavigationPage.SetHasNavigationBar(this, false);
        this.SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

        var rootGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star }
            }
        };
        rootGrid.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
        rootGrid.Resources.Add("VisibilityConverter", new VisiblityConverter());
        rootGrid.Resources.Add("ReverseVisiblityConverter", new ReverseVisiblityConverter());

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        rootGrid.GestureRecognizers.Add(swipeGesture);

        var header = new ContentView
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            BackgroundColor = Color.White
        };
        header.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamHeader"));
        Grid.SetRow(header, 0);
        Grid.SetColumn(header, 0);
        rootGrid.Children.Add(header);

        var studentSelection = new ContentView();
        studentSelection.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamStudentSelection"));
        studentSelection.SetValue(VisualElement.BackgroundColorProperty, FindResource("BorderColor"));
        Grid.SetRow(studentSelection, 1);
        Grid.SetColumn(studentSelection, 0);
        rootGrid.Children.Add(studentSelection);

        var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetRow(contentLayout, 2);
        Grid.SetColumn(contentLayout, 0);

        var tabsLayout = new StackLayout { Margin = new Thickness(5, 0, 5, 0) };
        var tabsGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            ColumnSpacing = 0
        };
        tabsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
        tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        var incidentsTabLayout = new StackLayout { Spacing = 0 };
        Grid.SetColumn(incidentsTabLayout, 0);
        var incidentsButton = CreateTabButton("Incidents & Ailments", "IncidentsTabbedCommand", "IncidentstButtonOpacity");
        incidentsTabLayout.Children.Add(incidentsButton);
        tabsGrid.Children.Add(incidentsTabLayout);

        var vaccinationTabLayout = new StackLayout { Spacing = 0 };
        Grid.SetColumn(vaccinationTabLayout, 1);
        var vaccinationButton = CreateTabButton("Vaccination Records", "VaccinationTabbedCommand", "VaccinationButtonOpacity");
        vaccinationTabLayout.Children.Add(vaccinationButton);
        tabsGrid.Children.Add(vaccinationTabLayout);

        tabsLayout.Children.Add(tabsGrid);
        contentLayout.Children.Add(tabsLayout);

        var incidentsLayout = CreateRecordsSection(
            "IsIncidentsVisible",
            "IsIncidentsAndAilmentsNoDataFoundVisibility",
            "IncidantsAndAilmentsDataList",
            CreateMedicalIncidentTemplate());
        contentLayout.Children.Add(incidentsLayout);

        var vaccinationLayout = CreateRecordsSection(
            "IsVaccinationVisible",
            "IsVaccinationNoDataFoundVisibility",
            "VaccinationRecordsList",
            CreateVaccinationDataTemplate());
        contentLayout.Children.Add(vaccinationLayout);

        rootGrid.Children.Add(contentLayout);

        var footerLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0, 5, 0, 0)
        };
        Grid.SetRow(footerLayout, 3);
        Grid.SetColumn(footerLayout, 0);

        var searchButton = new Button
        {
            Text = "Search",
            CornerRadius = 5,
            TextColor = Color.White,
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(20, 0, 20, 10),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        searchButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSearchButtonVisible"));
        searchButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        searchButton.SetBinding(Button.CommandProperty, new Binding("FilterClickCommand"));
        footerLayout.Children.Add(searchButton);

        var footerMenu = new ContentView
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        footerMenu.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamFooterMenuTemplate"));
        footerLayout.Children.Add(footerMenu);

        rootGrid.Children.Add(footerLayout);

        Content = rootGrid;
    }

    /// <summary>
    /// The opacity path is what marks the active tab. The path strings must match the view model's
    /// property names exactly as spelled.
    /// </summary>
    private static Button CreateTabButton(string text, string commandPath, string opacityPath)
    {
        // The white background with theme-coloured text makes both tabs look the same, so the
        // opacity binding is the only visible difference between the active and inactive tab.
        var button = new Button
        {
            Text = text,
            FontSize = 16,
            BackgroundColor = Color.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 0,
            Margin = new Thickness(0, 10, 0, 0),
            HeightRequest = 40,
            Padding = new Thickness(0)
        };
        button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        // Bound without a source, so the command comes from the page's current BindingContext and
        // does nothing until the form is set.
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        button.SetBinding(VisualElement.OpacityProperty, new Binding(opacityPath));
        return button;
    }

    /// <summary>
    /// Shared by both tabs. The view model must expose a section flag, a no-data flag and a list
    /// for each tab.
    /// </summary>
    private static StackLayout CreateRecordsSection(string visiblePath, string noDataVisiblePath, string itemsPath, DataTemplate itemTemplate)
    {
        // Each of the two tabs gets its own copy of this section, and both sit in the same
        // StackLayout, so only the visibility flags keep them from stacking on top of each other.
        var sectionLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        sectionLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));

        var noDataLayout = new StackLayout { Padding = new Thickness(15, 10, 15, 0) };
        // The no-data notice has its own flag, separate from the section flag, so it can show
        // above an empty list.
        noDataLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(noDataVisiblePath));

        var noDataFrame = new Frame
        {
            Padding = new Thickness(5, 5, 5, 5),
            CornerRadius = 5f,
            HasShadow = false,
            IsClippedToBounds = true,
            BackgroundColor = Color.White
        };
        noDataFrame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));

        var noDataLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start
        };
        // Both tabs bind the same NoDataFound text.
        noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
        noDataLabel.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));

        noDataFrame.Content = noDataLabel;
        noDataLayout.Children.Add(noDataFrame);
        sectionLayout.Children.Add(noDataLayout);

        // With RecycleElementAndDataTemplate, cells are reused per template, so each section's
        // list keeps to the single template it is given.
        var recordsList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            HasUnevenRows = true,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalOptions = LayoutOptions.FillAndExpand,
            SeparatorVisibility = SeparatorVisibility.None,
            Margin = new Thickness(0, 10, 0, 0)
        };
        // The records list and the no-data notice use different paths, so the view model must keep
        // both in step when a list becomes empty.
        recordsList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding(itemsPath, BindingMode.TwoWay));
        recordsList.SetValue(VisualElement.BackgroundColorProperty, FindResource("ListViewBackgroundColor"));
        recordsList.ItemTemplate = itemTemplate;
        sectionLayout.Children.Add(recordsList);

        return sectionLayout;
    }
}
