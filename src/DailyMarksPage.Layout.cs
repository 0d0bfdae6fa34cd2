/*
 * Builds the daily marks page in code: a header, a no-record notice or the marks list, and a
 * footer with a search button and menu. Converters sit in page resources, and list selections go
 * to ListTappedCommand.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using ReactiveUI.XamForms;
using System;
using System.Reactive.Disposables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class DailyMarksPage : ContentPageBase<DailyMarksForm> 
    {
        /// <summary>
        /// Throws if the key is missing from application resources or holds another type.
        /// </summary>
        static T AppResource<T>(string key)
        {
            // Reads only application resources, never the page's own.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the whole page in code; the list and the no-record notice bind IsNoRecordMsg in
        /// opposite senses, so exactly one shows.
        /// </summary>
        private void InitializeComponent()
        {
            var selectedItemConverter = new SelectedItemEventArgsToSelectedItemConverter();
            var reverseBoolValueConverter = new ReverseBoolValueConverter();

            Title = "Safe Area";
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);

            var contentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            Resources = new ResourceDictionary
            {
                { "SelectedItemConverter", selectedItemConverter },
                { "ReverseBoolValueConverter", reverseBoolValueConverter },
                { "LevelNoToColorConverter", new LevelNoToColorConverter() },
                { "LevelNoToIntendConverter", new LevelNoToIntendConverter() },
                { "IntToBoolValueConverter", new IntToBoolValueConverter() }
            };
            contentGrid.BackgroundColor = AppResource<Color>("BorderColor");
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var swipeRight = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeRight.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            contentGrid.GestureRecognizers.Add(swipeRight);

            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Spacing = 0
            };
            Grid.SetRow(mainLayout, 0);

            var header = new ContentView
            {
                ControlTemplate = AppResource<ControlTemplate>("BeamHeader"),
                BackgroundColor = Color.White
            };
            mainLayout.Children.Add(header);

            var noRecordLayout = new StackLayout
            {
                Padding = new Thickness(0, 20, 0, 0),
                Margin = new Thickness(15, 0, 15, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            noRecordLayout.SetBinding(IsVisibleProperty, "IsNoRecordMsg");

            var noRecordLabel = new Label
            {
                Style = AppResource<Style>("DescriptionLabelStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            noRecordLabel.SetBinding(Label.TextProperty, "NoDataFound");

            var noRecordFrame = new Frame
            {
                Padding = new Thickness(5),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true,
                BorderColor = AppResource<Color>("BorderColor"),
                BackgroundColor = Color.White,
                Content = noRecordLabel
            };
            noRecordLayout.Children.Add(noRecordFrame);
            mainLayout.Children.Add(noRecordLayout);

            var marksListView = new SwipeGestureListview(ListViewCachingStrategy.RetainElement)
            {
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                BackgroundColor = AppResource<Color>("ListViewBackgroundColor")
            };
            marksListView.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg", converter: reverseBoolValueConverter));
            marksListView.SetBinding(ListView.ItemsSourceProperty, new Binding("DailyMarksParentChildList", BindingMode.TwoWay));
            marksListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedMarks", BindingMode.TwoWay));
            marksListView.SwipeRight += SwipeGestureListview_SwipeRight;

            var listHeader = new Grid
            {
                BackgroundColor = Color.WhiteSmoke,
                HeightRequest = 50,
                Margin = new Thickness(5, 0, 5, 0)
            };
            listHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            listHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            listHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) });
            listHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var courseLabel = new Label
            {
                Text = "Course",
                Style = AppResource<Style>("TitleLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(courseLabel, 0);
            Grid.SetColumn(courseLabel, 1);
            listHeader.Children.Add(courseLabel);

            var marksLabel = new Label
            {
                Text = "Marks",
                Style = AppResource<Style>("TitleLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(marksLabel, 0);
            Grid.SetColumn(marksLabel, 2);
            listHeader.Children.Add(marksLabel);

            var effortsLabel = new Label
            {
                Text = "Efforts",
                Style = AppResource<Style>("TitleLabelStyle"),
                Margin = new Thickness(0, 0, 10, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(effortsLabel, 0);
            Grid.SetColumn(effortsLabel, 3);
            effortsLabel.SetBinding(IsVisibleProperty, "IsEffortVisible");
            listHeader.Children.Add(effortsLabel);

            marksListView.Header = listHeader;
            marksListView.ItemTemplate = new DataTemplate(new MarksCellTemplate { root = this }.LoadDataTemplate);

            var itemSelectedBehavior = new EventToCommandBehavior();
            itemSelectedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemSelected");
            itemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "ListTappedCommand");
            itemSelectedBehavior.Converter = selectedItemConverter;
            marksListView.Behaviors.Add(itemSelectedBehavior);

            mainLayout.Children.Add(marksListView);
            contentGrid.Children.Add(mainLayout);

            var footerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 5, 0, 0)
            };
            Grid.SetRow(footerLayout, 1);

            var searchButton = new Button
            {
                Text = "Search Daily Marks",
                Margin = new Thickness(15, 0, 15, 0),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 5
            };
            searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            searchButton.SetBinding(IsVisibleProperty, "SearchOptionVisibility");
            searchButton.SetBinding(Button.CommandProperty, "SearchClickCommand");
            footerLayout.Children.Add(searchButton);

            var footerMenu = new ContentView
            {
                ControlTemplate = AppResource<ControlTemplate>("BeamFooterMenuTemplate"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            footerLayout.Children.Add(footerMenu);
            contentGrid.Children.Add(footerLayout);

            var rootGrid = new Grid();
            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }
    }
}
