/*
 * Builds the library screen in code rather than XAML: a four-row grid holds a header, a student
 * selector, a tabbed content area and a footer menu, all styled from app-wide resources. Two tab
 * buttons bind to commands on the binding context. Each tab shows either its own list or a
 * no-record message through IsVisible bindings. The constructor runs InitializeComponent first,
 * then adjusts both list views it created.
 */
using pelriTia.MobileApp.Forms; // 데이터 타입과 namespace해당 namespace들 선언 필수
using pelriTia.MobileApp.Forms.UserModules.Library;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Library
{

    public partial class LibraryPage : ContentPageBase<LibraryForm>
    {
        private LibraryPage libraryPage;
        private ListView beamCurrentListview;
        private ListView beamHistoryListview;

        public LibraryPage()
        {
            // Must run first, because it assigns beamCurrentListview and beamHistoryListview,
            // which stay null until then.
            InitializeComponent();

            // Overrides the None selection mode set in CreateLibraryListView, so a tap can select
            // a row and push it to the two-way SelectedItem binding.
            beamCurrentListview.SelectionMode = ListViewSelectionMode.Single;
            beamHistoryListview.SelectionMode = ListViewSelectionMode.Single;

            beamCurrentListview.HasUnevenRows=true;
            beamHistoryListview.HasUnevenRows=true;
        }

        /// <summary>
        /// Rows 0, 1 and 3 size to their content and row 2 takes the remaining height, so the tab
        /// content stretches between header and footer.
        /// </summary>
        private void InitializeComponent()
        {
            libraryPage = this;
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            NavigationPage.SetHasNavigationBar(this, false);

            var mainGrid = new Grid
            {
                Resources = new ResourceDictionary(),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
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
            mainGrid.SetValue(BackgroundColorProperty, FindResource("BorderColor"));

            var swipeRight = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeRight.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            mainGrid.GestureRecognizers.Add(swipeRight);

            var header = new ContentView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            header.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamHeader"));
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            mainGrid.Children.Add(header);

            var studentSelection = new ContentView { Margin = new Thickness(0) };
            studentSelection.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamStudentSelection"));
            studentSelection.SetValue(BackgroundColorProperty, FindResource("BorderColor"));
            Grid.SetRow(studentSelection, 1);
            Grid.SetColumn(studentSelection, 0);
            mainGrid.Children.Add(studentSelection);

            var contentStack = new StackLayout { Margin = new Thickness(0, 0, 0, 10) };
            Grid.SetRow(contentStack, 2);
            Grid.SetColumn(contentStack, 0);

            var tabGrid = new Grid
            {
                Margin = new Thickness(0),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var currentTab = new StackLayout { Spacing = 0 };
            currentTab.Children.Add(CreateTabButton("Current Holdings", "CurrentCommand", "CurrentHoldingButtonOpacity"));
            Grid.SetColumn(currentTab, 0);
            tabGrid.Children.Add(currentTab);

            var historyTab = new StackLayout { Spacing = 0 };
            historyTab.Children.Add(CreateTabButton("History", "HistoryCommand", "HistoryButtonOpacity"));
            Grid.SetColumn(historyTab, 1);
            tabGrid.Children.Add(historyTab);

            var tabStack = new StackLayout { Margin = new Thickness(5, 0, 5, 0) };
            tabStack.Children.Add(tabGrid);
            contentStack.Children.Add(tabStack);

            contentStack.Children.Add(CreateNoRecordPanel("IsCurrent", "IsNoRecordLibrary"));

            beamCurrentListview = CreateLibraryListView("LibraryList", "SelectedLibraryList", SeparatorVisibility.Default, new DataTemplate(LoadDataTemplate));
            var currentListStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            currentListStack.SetBinding(IsVisibleProperty, new Binding("IsCurrent"));
            currentListStack.Children.Add(beamCurrentListview);
            contentStack.Children.Add(currentListStack);

            contentStack.Children.Add(CreateNoRecordPanel("IsHistory", "IsNoRecordHistory"));

            beamHistoryListview = CreateLibraryListView("LibraryHistoryList", "SelectedHistoryLibraryList", SeparatorVisibility.None, CreateHistoryItemTemplate());
            var historyListStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            historyListStack.SetBinding(IsVisibleProperty, new Binding("IsHistory"));
            historyListStack.Children.Add(beamHistoryListview);
            contentStack.Children.Add(historyListStack);

            mainGrid.Children.Add(contentStack);

            var footerStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0)
            };
            Grid.SetRow(footerStack, 3);
            Grid.SetColumn(footerStack, 0);

            var footerMenu = new ContentView
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            footerMenu.SetValue(TemplatedView.ControlTemplateProperty, FindResource("BeamFooterMenuTemplate"));
            footerStack.Children.Add(footerMenu);
            mainGrid.Children.Add(footerStack);

            Content = mainGrid;
        }

        private static Button CreateTabButton(string text, string commandPath, string opacityPath)
        {
            var button = new Button
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                CornerRadius = 0,
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 40,
                Padding = new Thickness(0)
            };
            button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            // The command and opacity paths resolve against the page's binding context, so the
            // view model sets each tab's opacity.
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            button.SetBinding(VisualElement.OpacityProperty, new Binding(opacityPath));
            return button;
        }

        private static StackLayout CreateNoRecordPanel(string visibilityPath, string noRecordPath)
        {
            var message = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            message.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
            message.SetValue(VisualElement.StyleProperty, FindResource("DescriptionLabelStyle"));

            var frame = new Frame
            {
                Padding = new Thickness(10),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                Content = message
            };
            frame.SetValue(Frame.BorderColorProperty, FindResource("BorderColor"));

            var messagePanel = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(10, 20, 10, 0)
            };
            // The frame shows only when both bindings are true. For example, with IsCurrent true
            // and IsNoRecordLibrary false, the outer panel is visible but this inner one is
            // hidden.
            messagePanel.SetBinding(VisualElement.IsVisibleProperty, new Binding(noRecordPath));
            messagePanel.Children.Add(frame);

            var panel = new StackLayout();
            panel.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
            panel.Children.Add(messagePanel);
            return panel;
        }

        private static ListView CreateLibraryListView(string itemsPath, string selectedPath, SeparatorVisibility separatorVisibility, DataTemplate itemTemplate)
        {
            var listView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                HasUnevenRows = true,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                SeparatorVisibility = separatorVisibility,
                SelectionMode = ListViewSelectionMode.None,
                Margin = new Thickness(0, 10, 0, 0),
                ItemTemplate = itemTemplate
            };
            // Both bindings resolve against the page's binding context, so the same factory serves
            // the current and history lists with different property paths.
            listView.SetBinding(ListView.ItemsSourceProperty, new Binding(itemsPath, BindingMode.TwoWay));
            listView.SetBinding(ListView.SelectedItemProperty, new Binding(selectedPath, BindingMode.TwoWay));
            listView.SetValue(VisualElement.BackgroundColorProperty, FindResource("ListViewBackgroundColor"));
            return listView;
        }

        /// <summary>
        /// Returns null when there is no current Application or the key is not found; callers pass
        /// the result straight to SetValue without checking.
        /// </summary>
        private static object FindResource(string key)
        {
            object value = null;
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
