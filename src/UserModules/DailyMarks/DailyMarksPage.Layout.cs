#pragma warning disable
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Forms;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.DailyMarks;

public partial class DailyMarksPage : ContentPage
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [System.Diagnostics.CodeAnalysis.MemberNotNull("dailyMarksPage")]
    private void InitializeComponent()
    {
        var reverseBoolValueConverter = new ReverseBoolValueConverter();
        var levelNoToColorConverter = new LevelNoToColorConverter();
        var levelNoToIntendConverter = new LevelNoToIntendConverter();

        var grid = new Grid();
        var swipeGestureRecognizer = new SwipeGestureRecognizer();
        var headerView = new ContentView();
        var noRecordLayout = new StackLayout();
        var noRecordFrame = new Frame();
        var noRecordLabel = new Label();
        var itemsView = new CollectionView();
        var itemsHeader = new Grid();
        var courseLabel = new Label();
        var marksLabel = new Label();
        var effortsLabel = new Label();
        var itemTemplate = new DataTemplate();
        var footerLayout = new StackLayout();
        var searchButton = new Button();
        var footerMenuView = new ContentView();

        var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("dailyMarksPage", this);
        if (StyleId == null)
            StyleId = "dailyMarksPage";

        dailyMarksPage = this;

        var resources = new ResourceDictionary();
        grid.Resources = resources;
        resources.Add("ReverseBoolValueConverter", reverseBoolValueConverter);
        resources.Add("LevelNoToColorConverter", levelNoToColorConverter);
        resources.Add("LevelNoToIntendConverter", levelNoToIntendConverter);

        SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
        SetValue(NavigationPage.HasNavigationBarProperty, false);

        grid.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
        grid.SetValue(Grid.RowSpacingProperty, 0d);
        grid.SetValue(VisualElement.BackgroundColorProperty, Application.Current.Resources["BorderColor"]);
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        swipeGestureRecognizer.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        swipeGestureRecognizer.Direction = SwipeDirection.Right;
        grid.GestureRecognizers.Add(swipeGestureRecognizer);

        headerView.SetValue(TemplatedView.ControlTemplateProperty, Application.Current.Resources["BeamHeader"]);
        headerView.BackgroundColor = Colors.White;
        Grid.SetRow(headerView, 0);
        grid.Children.Add(headerView);

        Grid.SetRow(noRecordLayout, 1);
        noRecordLayout.Padding = new Thickness(0, 20, 0, 0);
        noRecordLayout.Margin = new Thickness(15, 0, 15, 0);
        noRecordLayout.VerticalOptions = LayoutOptions.StartAndExpand;
        noRecordLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNoRecordMsg"));

        noRecordFrame.Padding = new Thickness(5, 5, 5, 5);
        noRecordFrame.CornerRadius = 5f;
        noRecordFrame.HasShadow = false;
        noRecordFrame.IsClippedToBounds = true;
        noRecordFrame.SetValue(Frame.BorderColorProperty, Application.Current.Resources["BorderColor"]);
        noRecordFrame.BackgroundColor = Colors.White;

        noRecordLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
        noRecordLabel.SetValue(VisualElement.StyleProperty, Application.Current.Resources["DescriptionLabelStyle"]);
        noRecordLabel.VerticalTextAlignment = TextAlignment.Center;
        noRecordLabel.HorizontalTextAlignment = TextAlignment.Start;

        noRecordFrame.Content = noRecordLabel;
        noRecordLayout.Children.Add(noRecordFrame);
        grid.Children.Add(noRecordLayout);

        Grid.SetRow(itemsView, 1);
        itemsView.VerticalOptions = LayoutOptions.FillAndExpand;
        itemsView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNoRecordMsg", converter: reverseBoolValueConverter));
        itemsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("DailyMarksParentChildList", BindingMode.TwoWay));
        itemsView.Margin = new Thickness(0);
        itemsView.SetValue(VisualElement.BackgroundColorProperty, Application.Current.Resources["ListViewBackgroundColor"]);

        itemsHeader.BackgroundColor = Colors.WhiteSmoke;
        itemsHeader.HeightRequest = 50d;
        itemsHeader.Margin = new Thickness(5, 0, 5, 0);
        itemsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        itemsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
        itemsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) });
        itemsHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        courseLabel.Text = "Course";
        Grid.SetColumn(courseLabel, 1);
        courseLabel.Margin = new Thickness(10, 0, 0, 0);
        courseLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
        courseLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        itemsHeader.Children.Add(courseLabel);

        marksLabel.Text = "Marks";
        Grid.SetColumn(marksLabel, 2);
        marksLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
        marksLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        itemsHeader.Children.Add(marksLabel);

        effortsLabel.Text = "Efforts";
        Grid.SetColumn(effortsLabel, 3);
        effortsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEffortVisible"));
        effortsLabel.Margin = new Thickness(0, 0, 10, 0);
        effortsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
        effortsLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        itemsHeader.Children.Add(effortsLabel);

        itemsView.Header = itemsHeader;

        var itemTemplateLoader = new ItemTemplateLoader
        {
            parentValues = new object[] { itemTemplate, itemsView, grid, this },
            root = this,
        };
        itemTemplate.LoadTemplate = itemTemplateLoader.LoadDataTemplate;
        itemsView.ItemTemplate = itemTemplate;
        grid.Children.Add(itemsView);

        footerLayout.VerticalOptions = LayoutOptions.EndAndExpand;
        footerLayout.Margin = new Thickness(0, 5, 0, 0);
        Grid.SetRow(footerLayout, 2);

        searchButton.Text = "Search Daily Marks";
        searchButton.Margin = new Thickness(15, 5, 15, 5);
        searchButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        searchButton.TextColor = Colors.White;
        searchButton.FontAttributes = FontAttributes.Bold;
        searchButton.VerticalOptions = LayoutOptions.EndAndExpand;
        searchButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("SearchOptionVisibility"));
        searchButton.SetBinding(Button.CommandProperty, new Binding("SearchClickCommand"));
        searchButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        searchButton.CornerRadius = 5;
        footerLayout.Children.Add(searchButton);

        footerMenuView.SetValue(TemplatedView.ControlTemplateProperty, Application.Current.Resources["BeamFooterMenuTemplate"]);
        footerMenuView.VerticalOptions = LayoutOptions.EndAndExpand;
        footerMenuView.HorizontalOptions = LayoutOptions.FillAndExpand;
        footerLayout.Children.Add(footerMenuView);

        grid.Children.Add(footerLayout);

        Content = grid;
    }
}
