/*
 * Builds the teacher resources page in code: a themed header, a search box that runs SearchCommand
 * on every text change, a pull-to-refresh list of FilteredResourceList, and a footer with an add
 * button. IsNoRecordMsg hides the search box and shows a message in the list's row.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources;

public partial class TeacherResourcesPage
{
    private TeacherResourcesPage teacherResourcesPage;
    private StackLayout BeamFooterView;

    /// <summary>
    /// Throws if the key is missing from the application's resource dictionary, so every key used
    /// here must be defined there.
    /// </summary>
    private static object Resource(string key) => Application.Current.Resources[key];

    /// <summary>
    /// Builds the page in code rather than XAML; the converters and entry style live in
    /// mainGrid.Resources, so only mainGrid's descendants can look them up by key.
    /// </summary>
    private void InitializeComponent()
    {
        var reverseBoolValueConverter = new ReverseBoolValueConverter();

        var entryFontStyle = new Style(typeof(NoUnderlineEntry));
        entryFontStyle.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 14d });
        entryFontStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Gray });

        var resources = new ResourceDictionary
        {
            { "SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter() },
            { "visiblityConverter", new VisiblityConverter() },
            { "ReverseBoolValueConverter", reverseBoolValueConverter },
            { "IntToBoolValueConverter", new IntToBoolValueConverter() },
            { "ComplaintStatusConverter", new ComplaintStatusConverter() },
            { "EntryFontStyle", entryFontStyle }
        };

        teacherResourcesPage = this;
        StyleId = "teacherResourcesPage";
        SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
        NavigationPage.SetHasNavigationBar(this, false);

        var rootGrid = new Grid { BackgroundColor = Color.White };

        var absoluteLayout = new AbsoluteLayout();
        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: teacherResourcesPage));
        absoluteLayout.GestureRecognizers.Add(swipeGesture);

        var mainGrid = new Grid
        {
            Resources = resources,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            }
        };
        AbsoluteLayout.SetLayoutBounds(mainGrid, new Rectangle(1, 1, 1, 1));
        AbsoluteLayout.SetLayoutFlags(mainGrid, AbsoluteLayoutFlags.All);
        mainGrid.SetValue(BackgroundColorProperty, Resource("BorderColor"));

        var header = new ContentView
        {
            BackgroundColor = Color.White,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        header.SetValue(TemplatedView.ControlTemplateProperty, Resource("BeamHeader"));
        Grid.SetRow(header, 0);
        Grid.SetColumn(header, 0);
        mainGrid.Children.Add(header);

        var searchFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            Padding = new Thickness(5, 0, 5, 0),
            Margin = new Thickness(10, 5, 10, 0),
            HeightRequest = 40
        };
        searchFrame.SetValue(Frame.BorderColorProperty, Resource("BorderColor"));
        Grid.SetRow(searchFrame, 1);
        Grid.SetColumn(searchFrame, 0);
        searchFrame.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg", converter: reverseBoolValueConverter));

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
            Style = entryFontStyle,
            Margin = new Thickness(5, 0, 0, 0)
        };
        Grid.SetRow(searchEntry, 0);
        Grid.SetColumn(searchEntry, 0);
        searchEntry.SetBinding(Entry.TextProperty, new Binding("SearchText"));
        var searchBehavior = new EventToCommandBehavior();
        searchBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "TextChanged");
        searchBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SearchCommand"));
        searchEntry.Behaviors.Add(searchBehavior);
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

        var noRecordLayout = new StackLayout
        {
            Padding = new Thickness(0),
            Margin = new Thickness(10, 5, 10, 0)
        };
        noRecordLayout.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg"));
        Grid.SetRow(noRecordLayout, 2);
        Grid.SetColumn(noRecordLayout, 0);

        var noRecordFrame = new Frame
        {
            Padding = new Thickness(10),
            CornerRadius = 5,
            HasShadow = false,
            IsClippedToBounds = true
        };
        noRecordFrame.SetValue(Frame.BorderColorProperty, Resource("BorderColor"));
        noRecordFrame.BackgroundColor = Color.White;

        var noRecordLabel = new Label();
        noRecordLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
        noRecordLabel.SetValue(StyleProperty, Resource("DescriptionLabelStyle"));
        noRecordLabel.VerticalTextAlignment = TextAlignment.Center;
        noRecordLabel.HorizontalTextAlignment = TextAlignment.Start;

        noRecordFrame.Content = noRecordLabel;
        noRecordLayout.Children.Add(noRecordFrame);
        mainGrid.Children.Add(noRecordLayout);

        var resourceList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            HasUnevenRows = true,
            Margin = new Thickness(10, 0, 10, 0)
        };
        resourceList.SetValue(BackgroundColorProperty, Resource("ListViewBackgroundColor"));
        Grid.SetRow(resourceList, 2);
        Grid.SetColumn(resourceList, 0);
        resourceList.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredResourceList", BindingMode.TwoWay));
        resourceList.SeparatorVisibility = SeparatorVisibility.None;
        resourceList.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        resourceList.VerticalOptions = LayoutOptions.FillAndExpand;
        resourceList.IsPullToRefreshEnabled = true;
        resourceList.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
        resourceList.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshedCommand"));
        resourceList.ItemTemplate = new DataTemplate(new ResourceCellTemplate(this).LoadDataTemplate);
        mainGrid.Children.Add(resourceList);

        var footerView = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand };
        BeamFooterView = footerView;
        footerView.StyleId = "BeamFooterView";
        Grid.SetRow(footerView, 3);
        Grid.SetColumn(footerView, 0);

        var addButton = new Button
        {
            ImageSource = ImageSource.FromFile("plus_icon.png"),
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0, 0, 20, 10),
            HeightRequest = 50,
            WidthRequest = 50,
            CornerRadius = 25,
            Padding = new Thickness(10)
        };
        addButton.SetBinding(Button.CommandProperty, new Binding("AddNewResourceCommand"));
        AbsoluteLayout.SetLayoutFlags(addButton, AbsoluteLayoutFlags.All);
        AbsoluteLayout.SetLayoutBounds(addButton, new Rectangle(1, 1, 50, 50));
        addButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        footerView.Children.Add(addButton);

        var footerMenu = new ContentView
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HeightRequest = 60
        };
        footerMenu.SetValue(TemplatedView.ControlTemplateProperty, Resource("BeamFooterMenuTemplate"));
        footerView.Children.Add(footerMenu);

        mainGrid.Children.Add(footerView);
        absoluteLayout.Children.Add(mainGrid);
        rootGrid.Children.Add(absoluteLayout);
        Content = rootGrid;
    }
}
