/*
 * Builds the attendance screen entirely in code: a header, type picker, chart, summary tiles,
 * details list and search footer, all bound by property name.
 */
using FFImageLoading.Maui;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels.PortalViewModels.Response.Attendance;
using Microcharts.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Attendance;

public partial class AttendancePage : ContentPage
{
	public AttendancePage()
	{
		InitializeComponent();
	}

	public AttendancePage(AttendanceResponseViewModel attendanceResponse)
	{
		InitializeComponent();
	}

	/// <summary>
	/// Source-less bindings resolve against the page's BindingContext, so nothing shows until a
	/// view model is assigned.
	/// </summary>
	private void InitializeComponent()
	{
		ResourceDictionary resources = Application.Current.Resources;
		var visiblityConverter = new VisiblityConverter();
		var reverseBoolValueConverter = new ReverseBoolValueConverter();
		var reverseVisiblityConverter = new ReverseVisiblityConverter();

		NavigationPage.SetHasNavigationBar(this, false);
		this.SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var mainGrid = new Grid
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star),
				new RowDefinition(GridLength.Auto)
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star)
			}
		};
		mainGrid.Resources.Add("visiblityConverter", visiblityConverter);
		mainGrid.Resources.Add("ReverseBoolValueConverter", reverseBoolValueConverter);
		mainGrid.Resources.Add("ReverseVisiblityConverter", reverseVisiblityConverter);

		var pageSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		pageSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
		mainGrid.GestureRecognizers.Add(pageSwipe);

		// Header
		var headerLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
		Grid.SetRow(headerLayout, 0);
		headerLayout.Children.Add(new ContentView
		{
			ControlTemplate = (ControlTemplate)resources["BeamHeader"],
			VerticalOptions = LayoutOptions.Start,
			BackgroundColor = Colors.White
		});
		headerLayout.Children.Add(new ContentView
		{
			ControlTemplate = (ControlTemplate)resources["BeamStudentSelection"],
			VerticalOptions = LayoutOptions.Start,
			BackgroundColor = Colors.White
		});
		mainGrid.Children.Add(headerLayout);

		// Body
		var scrollView = new ScrollView
		{
			Orientation = ScrollOrientation.Vertical,
			Padding = new Thickness(0),
			VerticalScrollBarVisibility = ScrollBarVisibility.Never
		};
		Grid.SetRow(scrollView, 1);

		var bodyLayout = new StackLayout
		{
			Padding = new Thickness(10),
			BackgroundColor = (Color)resources["BorderColor"],
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand
		};

		// Type selection
		var typeLayout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			BackgroundColor = Colors.White,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Padding = new Thickness(10),
			Spacing = 0
		};
		var typeLayoutTap = new TapGestureRecognizer();
		typeLayoutTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TypeClickCommand"));
		typeLayout.GestureRecognizers.Add(typeLayoutTap);

		var selectedTypeLabel = new Label
		{
			Style = (Style)resources["TitleLabelStyle"],
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalTextAlignment = TextAlignment.Center
		};
		selectedTypeLabel.SetBinding(Label.TextProperty, new Binding("SelectedType.ItemName"));
		typeLayout.Children.Add(selectedTypeLabel);

		var dropdownImage = new CachedImage
		{
			Margin = new Thickness(10, 0, 0, 0),
			WidthRequest = 20,
			HeightRequest = 20,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			Source = "dropdown_gray.png",
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		var dropdownImageTap = new TapGestureRecognizer();
		dropdownImageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TypeClickCommand"));
		dropdownImage.GestureRecognizers.Add(dropdownImageTap);
		typeLayout.Children.Add(dropdownImage);
		bodyLayout.Children.Add(typeLayout);

		// Chart
		var chartFrame = new Frame
		{
			BorderColor = Colors.Transparent,
			Margin = new Thickness(0, 10, 0, 0),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			HasShadow = false,
			Padding = new Thickness(5),
			IsClippedToBounds = true
		};
		var chartSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		chartSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
		chartFrame.GestureRecognizers.Add(chartSwipe);

		var chartGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)
			}
		};
		chartGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

		var chartView = new ChartView
		{
			EnableTouchEvents = true,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			WidthRequest = 150,
			HeightRequest = 150
		};
		chartView.SetBinding(ChartView.ChartProperty, new Binding("ChartData"));
		Grid.SetRow(chartView, 0);
		Grid.SetColumn(chartView, 0);
		chartGrid.Children.Add(chartView);

		var percentageLayout = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };
		Grid.SetRow(percentageLayout, 1);
		Grid.SetColumn(percentageLayout, 0);

		var percentageCollection = new CollectionView
		{
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			VerticalOptions = LayoutOptions.StartAndExpand,
			SelectionMode = SelectionMode.None,
			BackgroundColor = (Color)resources["ListViewBackgroundColor"],
			HeightRequest = 80,
			ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical) { Span = 3 },
			ItemTemplate = new DataTemplate(CreateChartPercentageItemView)
		};
		percentageCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ChartDataPercentageList", BindingMode.TwoWay));
		percentageLayout.Children.Add(percentageCollection);
		chartGrid.Children.Add(percentageLayout);
		chartFrame.Content = chartGrid;
		bodyLayout.Children.Add(chartFrame);

		// Summary
		var summaryGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto)
			},
			ColumnSpacing = 5,
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star)
			},
			Margin = new Thickness(0, 10, 0, 0)
		};

		var percentageFrame = new Frame
		{
			BackgroundColor = Colors.White,
			CornerRadius = 5,
			HasShadow = false,
			Padding = new Thickness(15),
			BorderColor = Colors.Transparent
		};
		Grid.SetRow(percentageFrame, 0);
		Grid.SetColumn(percentageFrame, 0);
		var percentageStack = new StackLayout { Spacing = 0, Padding = new Thickness(0), Margin = new Thickness(0) };
		var percentageValueLabel = new Label
		{
			FontSize = 20,
			FontAttributes = FontAttributes.Bold,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center,
			Style = (Style)resources["TitleLabelStyle"],
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center
		};
		percentageValueLabel.SetBinding(Label.TextProperty, new Binding("AttendancePercentage", stringFormat: "{0} %"));
		percentageStack.Children.Add(percentageValueLabel);
		percentageStack.Children.Add(new Label
		{
			Text = "Percentage",
			Style = (Style)resources["DescriptionLabelStyle"],
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center,
			FontSize = 11
		});
		percentageFrame.Content = percentageStack;
		summaryGrid.Children.Add(percentageFrame);

		var totalDaysFrame = new Frame
		{
			BackgroundColor = Colors.White,
			CornerRadius = 5,
			HasShadow = false,
			Padding = new Thickness(15),
			BorderColor = Colors.Transparent
		};
		Grid.SetRow(totalDaysFrame, 0);
		Grid.SetColumn(totalDaysFrame, 1);
		var totalDaysStack = new StackLayout { Spacing = 0, Padding = new Thickness(0), Margin = new Thickness(0) };
		var totalDaysValueLabel = new Label
		{
			FontSize = 20,
			Style = (Style)resources["TitleLabelStyle"],
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center
		};
		totalDaysValueLabel.SetBinding(Label.TextProperty, new Binding("AttendancePageData.AttendanceData.TotalWorkingDaysCurrentDate"));
		totalDaysStack.Children.Add(totalDaysValueLabel);
		var totalDaysTextLabel = new Label
		{
			Style = (Style)resources["DescriptionLabelStyle"],
			VerticalOptions = LayoutOptions.StartAndExpand,
			VerticalTextAlignment = TextAlignment.Start,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center,
			FontSize = 11,
			LineBreakMode = LineBreakMode.WordWrap,
			MaxLines = 2,
			HeightRequest = 40
		};
		totalDaysTextLabel.SetBinding(Label.TextProperty, new Binding("TotalDaysLabelText"));
		totalDaysStack.Children.Add(totalDaysTextLabel);
		totalDaysFrame.Content = totalDaysStack;
		summaryGrid.Children.Add(totalDaysFrame);

		var presentDaysFrame = new Frame
		{
			BackgroundColor = Colors.White,
			CornerRadius = 5,
			HasShadow = false,
			Padding = new Thickness(15),
			BorderColor = Colors.Transparent
		};
		Grid.SetRow(presentDaysFrame, 0);
		Grid.SetColumn(presentDaysFrame, 2);
		var presentDaysStack = new StackLayout { Spacing = 0, Padding = new Thickness(0), Margin = new Thickness(0) };
		var presentDaysValueLabel = new Label
		{
			FontSize = 20,
			Style = (Style)resources["TitleLabelStyle"],
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center
		};
		presentDaysValueLabel.SetBinding(Label.TextProperty, new Binding("AttendancePageData.AttendanceData.PresentDaysCount"));
		presentDaysStack.Children.Add(presentDaysValueLabel);
		presentDaysStack.Children.Add(new Label
		{
			Text = "Attendance",
			VerticalOptions = LayoutOptions.CenterAndExpand,
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center,
			FontSize = 11,
			Style = (Style)resources["DescriptionLabelStyle"]
		});
		presentDaysFrame.Content = presentDaysStack;
		summaryGrid.Children.Add(presentDaysFrame);
		bodyLayout.Children.Add(summaryGrid);

		// Details header and no-record message
		var detailsGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star)
			}
		};

		var detailsTitleFrame = new Frame
		{
			Padding = new Thickness(0),
			HasShadow = false,
			BackgroundColor = Colors.Transparent,
			VerticalOptions = LayoutOptions.StartAndExpand,
			BorderColor = Colors.Transparent,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Margin = new Thickness(5, 10, 0, 0)
		};
		Grid.SetRow(detailsTitleFrame, 0);
		detailsTitleFrame.SetBinding(IsVisibleProperty, new Binding("AttendanceDetailsVisible", converter: reverseBoolValueConverter));
		detailsTitleFrame.Content = new Label
		{
			Text = "Attendance Details : ",
			FontSize = 18,
			Style = (Style)resources["TitleLabelStyle"]
		};
		detailsGrid.Children.Add(detailsTitleFrame);

		var noRecordLayout = new StackLayout
		{
			Padding = new Thickness(0),
			Margin = new Thickness(0, 0, 0, 0),
			VerticalOptions = LayoutOptions.StartAndExpand
		};
		Grid.SetRow(noRecordLayout, 1);
		noRecordLayout.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg"));
		var noRecordFrame = new Frame
		{
			Padding = new Thickness(5),
			CornerRadius = 5,
			HasShadow = false,
			IsClippedToBounds = true,
			BorderColor = (Color)resources["BorderColor"],
			BackgroundColor = Colors.White
		};
		var noRecordLabel = new Label
		{
			Style = (Style)resources["DescriptionLabelStyle"],
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalTextAlignment = TextAlignment.Start
		};
		noRecordLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
		noRecordFrame.Content = noRecordLabel;
		noRecordLayout.Children.Add(noRecordFrame);
		detailsGrid.Children.Add(noRecordLayout);
		bodyLayout.Children.Add(detailsGrid);

		// Details list
		var detailsListView = new ListView
		{
			HasUnevenRows = true,
			SelectionMode = ListViewSelectionMode.None,
			SeparatorVisibility = SeparatorVisibility.None,
			BackgroundColor = (Color)resources["ListViewBackgroundColor"],
			Margin = new Thickness(0, 0, 0, 0),
			ItemTemplate = new DataTemplate(CreateAttendanceDetailsCell)
		};
		detailsListView.SetBinding(ListView.ItemsSourceProperty, new Binding("AttendanceDetailsList", BindingMode.TwoWay));
		bodyLayout.Children.Add(detailsListView);

		scrollView.Content = bodyLayout;
		mainGrid.Children.Add(scrollView);

		// Footer
		var footerLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.EndAndExpand,
			Margin = new Thickness(0, 0, 0, 0)
		};
		Grid.SetColumn(footerLayout, 0);
		Grid.SetRow(footerLayout, 2);

		var searchButton = new Button
		{
			Text = "Search Attendance",
			TextColor = Colors.White,
			Margin = new Thickness(10, 0, 10, 5),
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			CornerRadius = 5
		};
		searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		searchButton.SetBinding(Button.CommandProperty, new Binding("FilterClickCommand"));
		footerLayout.Children.Add(searchButton);

		footerLayout.Children.Add(new ContentView
		{
			ControlTemplate = (ControlTemplate)resources["BeamFooterMenuTemplate"],
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		});
		mainGrid.Children.Add(footerLayout);

		Content = mainGrid;
	}
}
