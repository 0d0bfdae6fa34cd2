/*
 * Builds the attendance page in code. A header and student picker come first, then a scrolling
 * stack with the type selector, chart and legend, three summary tiles, details header, no-record
 * notice and detail list, then a footer with a search button and menu. Elements bind by path to
 * the page's BindingContext, while theme colors bind to AppSettings.Current. The constructor
 * builds the tree before asking the view model once for its data.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Microcharts.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace pelriTia.MobileApp.Views
{
    public partial class AttendancePage : ContentPageBase<AttendanceForm>
    {
        public AttendancePage()
        {
            InitializeComponent();

            // This runs after the view tree is built, so the bindings already exist when the view
            // model loads the page data.
            BindData();
        }

        private void BindData()
        {
            // WhenAnyValue emits the current ViewModel and every later change. Where drops nulls
            // and Take(1) ends the stream, so GetAttendancePage runs once, for the first non-null
            // view model only.
            this.WhenAnyValue(x => x.ViewModel).Where(viewModel => viewModel != null).Take(1).Subscribe(viewModel => viewModel.GetAttendancePage());
        }

        /// <summary>
        /// The details header reads ReverseBoolValueConverter back out of mainStack's resources, so
        /// that entry must be added before the header binding is created.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Safe Area";
            SetValue(IosPage.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };

            var mainStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("BorderColor")
            };
            Grid.SetRow(mainStack, 0);
            Grid.SetColumn(mainStack, 0);
            mainStack.Resources.Add("visiblityConverter", new VisiblityConverter());
            mainStack.Resources.Add("ReverseBoolValueConverter", new ReverseBoolValueConverter());
            mainStack.Resources.Add("ReverseVisiblityConverter", new ReverseVisiblityConverter());
            mainStack.GestureRecognizers.Add(CreateSideMenuSwipe());

            var contentStack = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };
            contentStack.Children.Add(new ContentView
            {
                ControlTemplate = GetResource<ControlTemplate>("BeamHeader"),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White
            });
            contentStack.Children.Add(new ContentView
            {
                ControlTemplate = GetResource<ControlTemplate>("BeamStudentSelection"),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White
            });

            var scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Padding = new Thickness(0),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };

            var scrollStack = new StackLayout
            {
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Attendance type selector
            var typeStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                Spacing = 0
            };
            Grid.SetColumn(typeStack, 0);
            Grid.SetRow(typeStack, 0);

            var typeLabel = new Label
            {
                Style = GetResource<Style>("TitleLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            typeLabel.SetBinding(Label.TextProperty, "SelectedType.ItemName");
            var typeLabelTap = new TapGestureRecognizer();
            typeLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, "TypeClickCommand");
            typeLabel.GestureRecognizers.Add(typeLabelTap);
            typeStack.Children.Add(typeLabel);

            var dropdownImage = new CachedImage
            {
                Margin = new Thickness(10, 0, 0, 0),
                WidthRequest = 20,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Source = "dropdown_gray.png",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var dropdownTap = new TapGestureRecognizer();
            dropdownTap.SetBinding(TapGestureRecognizer.CommandProperty, "TypeClickCommand");
            dropdownImage.GestureRecognizers.Add(dropdownTap);
            typeStack.Children.Add(dropdownImage);
            scrollStack.Children.Add(typeStack);

            // Chart with percentage breakdown
            var chartFrame = new Frame
            {
                BorderColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                Padding = new Thickness(5),
                IsClippedToBounds = true
            };
            chartFrame.GestureRecognizers.Add(CreateSideMenuSwipe());

            var chartGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };

            var chartView = new ChartView
            {
                EnableTouchEvents = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 150,
                HeightRequest = 150
            };
            chartView.SetBinding(ChartView.ChartProperty, "ChartData");
            Grid.SetRow(chartView, 0);
            Grid.SetColumn(chartView, 0);
            chartGrid.Children.Add(chartView);

            var percentageStack = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };
            Grid.SetRow(percentageStack, 1);
            Grid.SetColumn(percentageStack, 0);

            var percentageCollection = new CollectionView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalOptions = LayoutOptions.StartAndExpand,
                SelectionMode = SelectionMode.None,
                BackgroundColor = GetResource<Color>("ListViewBackgroundColor"),
                HeightRequest = 80,
                ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical) { Span = 3 },
                ItemTemplate = CreateLegendItemTemplate()
            };
            percentageCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ChartDataPercentageList", BindingMode.TwoWay));
            percentageStack.Children.Add(percentageCollection);
            chartGrid.Children.Add(percentageStack);

            chartFrame.Content = chartGrid;
            scrollStack.Children.Add(chartFrame);

            // Summary tiles
            var summaryGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var percentageValueLabel = new Label
            {
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("TitleLabelStyle"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            percentageValueLabel.SetBinding(Label.TextProperty, new Binding("AttendancePercentage", stringFormat: "{0} %"));
            var percentageCaptionLabel = CreateCaptionLabel();
            percentageCaptionLabel.Text = "Percentage";
            summaryGrid.Children.Add(CreateSummaryFrame(0, percentageValueLabel, percentageCaptionLabel));

            var workingDaysValueLabel = CreateValueLabel();
            workingDaysValueLabel.SetBinding(Label.TextProperty, "AttendancePageData.AttendanceData.TotalWorkingDaysCurrentDate");
            var workingDaysCaptionLabel = CreateCaptionLabel();
            workingDaysCaptionLabel.SetBinding(Label.TextProperty, "TotalDaysLabelText");
            summaryGrid.Children.Add(CreateSummaryFrame(1, workingDaysValueLabel, workingDaysCaptionLabel));

            var presentDaysValueLabel = CreateValueLabel();
            presentDaysValueLabel.SetBinding(Label.TextProperty, "AttendancePageData.AttendanceData.PresentDaysCount");
            var presentDaysCaptionLabel = CreateCaptionLabel();
            presentDaysCaptionLabel.Text = "Attendance";
            summaryGrid.Children.Add(CreateSummaryFrame(2, presentDaysValueLabel, presentDaysCaptionLabel));

            scrollStack.Children.Add(summaryGrid);

            // Attendance details header
            var detailsHeaderFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 0, 0)
            };
            detailsHeaderFrame.SetBinding(IsVisibleProperty, new Binding("AttendanceDetailsVisible",
                converter: (IValueConverter)mainStack.Resources["ReverseBoolValueConverter"]));
            detailsHeaderFrame.Content = new Label
            {
                Text = "Attendance Details : ",
                FontSize = 18,
                Style = GetResource<Style>("TitleLabelStyle")
            };
            scrollStack.Children.Add(detailsHeaderFrame);

            // No record message
            var noRecordStack = new StackLayout { Padding = new Thickness(0) };
            noRecordStack.SetBinding(IsVisibleProperty, "IsNoRecordMsg");

            var noRecordFrame = new Frame
            {
                Padding = new Thickness(5, 5, 5, 5),
                CornerRadius = 5f,
                HasShadow = false,
                IsClippedToBounds = true,
                BorderColor = GetResource<Color>("BorderColor"),
                BackgroundColor = Color.White
            };
            var noRecordLabel = new Label
            {
                Style = GetResource<Style>("DescriptionLabelStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            noRecordLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
            noRecordFrame.Content = noRecordLabel;
            noRecordStack.Children.Add(noRecordFrame);
            scrollStack.Children.Add(noRecordStack);

            // Attendance details list
            var detailsListView = new SwipeGestureListview
            {
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = GetResource<Color>("ListViewBackgroundColor"),
                Margin = new Thickness(0, 0, 0, 0),
                ItemTemplate = new DataTemplate(LoadAttendanceDetailsItemTemplate)
            };
            detailsListView.SetBinding(ListView.ItemsSourceProperty, new Binding("AttendanceDetailsList", BindingMode.TwoWay));
            scrollStack.Children.Add(detailsListView);

            scrollView.Content = scrollStack;
            contentStack.Children.Add(scrollView);
            mainStack.Children.Add(contentStack);

            // Footer
            var footerStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 130
            };

            var searchButton = new Button
            {
                Text = "Search Attendance",
                TextColor = Color.White,
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 5
            };
            searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            searchButton.SetBinding(Button.CommandProperty, "FilterClickCommand");
            footerStack.Children.Add(searchButton);

            footerStack.Children.Add(new ContentView
            {
                ControlTemplate = GetResource<ControlTemplate>("BeamFooterMenuTemplate"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 60
            });
            mainStack.Children.Add(footerStack);

            rootGrid.Children.Add(mainStack);
            Content = rootGrid;
        }

        /// <summary>
        /// Returns a new recognizer on each call, so mainStack and chartFrame each get their own.
        /// </summary>
        private SwipeGestureRecognizer CreateSideMenuSwipe()
        {
            var swipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            // The source is the page itself and the path goes through its BindingContext. The
            // swipe therefore reaches SideMenuClickCommand whatever binding context the element it
            // is attached to has.
            swipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            return swipe;
        }

        /// <summary>
        /// The summary grid has three columns, so column must be 0, 1 or 2. The row is always 0.
        /// </summary>
        private Frame CreateSummaryFrame(int column, Label valueLabel, Label captionLabel)
        {
            var frame = new Frame
            {
                BackgroundColor = Color.White,
                CornerRadius = 5f,
                HasShadow = false,
                Padding = new Thickness(15)
            };
            Grid.SetRow(frame, 0);
            // Callers pass 0 for the percentage tile, 1 for working days and 2 for present days.
            Grid.SetColumn(frame, column);

            var stack = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            // The value sits above its caption.
            stack.Children.Add(valueLabel);
            stack.Children.Add(captionLabel);
            frame.Content = stack;
            return frame;
        }

        /// <summary>
        /// Shared by the working-days and present-days tiles; the percentage tile builds its own
        /// bold label.
        /// </summary>
        private Label CreateValueLabel()
        {
            return new Label
            {
                FontSize = 20,
                Style = GetResource<Style>("TitleLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// The caller sets or binds the text.
        /// </summary>
        private Label CreateCaptionLabel()
        {
            return new Label
            {
                Style = GetResource<Style>("DescriptionLabelStyle"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 11
            };
        }

        /// <summary>
        /// Serves the layout's styles, colors and templates; the item templates use FindStyle
        /// instead, which returns null rather than throwing.
        /// </summary>
        private T GetResource<T>(string key)
        {
            // Page-level resources win over application resources. A key missing from both makes
            // the indexer throw, and a value of the wrong type makes the cast throw.
            return (T)(Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key]);
        }
    }
}
