/*
 * Builds the resource filter page in code: a date range with an error line, course and term
 * pickers, a search button, a no-records message and a pull-to-refresh list. Each control binds by
 * path to the page's binding context, which supplies the data, validation flags and commands.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources;

public partial class FilterResources : ContentPageBase<ResourcesFilterForm>
{
	/// <summary>
	/// Refers to this page; assigned at the start of InitializeComponent.
	/// </summary>
	private FilterResources attendancePageFilter;
	private ListView listView;

	public FilterResources()

	{
		InitializeComponent();
	}

	/// <summary>
	/// Rows follow Grid.SetRow, not add order: dates 0, course 1, term 2, search 3, message 4, list
	/// 5 (star height).
	/// </summary>
	private void InitializeComponent()
	{
		attendancePageFilter = this;
		NavigationPage.SetHasNavigationBar(this, false);
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var rootLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		rootLayout.SetBinding(BackgroundColorProperty, new Binding("BackgroundColor", source: AppSettings.Current));
		rootLayout.Resources.Add("visiblityConverter", new VisiblityConverter());

		var header = new ContentView
		{
			ControlTemplate = (ControlTemplate)FindStaticResource("BeamHeader"),
			BackgroundColor = Color.White
		};
		rootLayout.Children.Add(header);

		var contentGrid = new Grid
		{
			RowSpacing = 10,
			Padding = new Thickness(20, 10, 20, 20),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

		// Term selection
		var termGrid = new Grid
		{
			HeightRequest = 40,
			Margin = new Thickness(0, 5, 0, 0),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			BackgroundColor = Color.White
		};
		Grid.SetRow(termGrid, 2);
		var termPicker = new Picker
		{
			Title = "All Terms",
			Style = (Style)FindStaticResource("PickerFontStyle"),
			BackgroundColor = Color.White,
			TextColor = Color.Gray
		};
		termPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("TermList", BindingMode.TwoWay));
		termPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedTerm", BindingMode.TwoWay));
		termPicker.ItemDisplayBinding = new Binding("ItemName");
		termPicker.VerticalOptions = LayoutOptions.Center;
		termPicker.HorizontalOptions = LayoutOptions.FillAndExpand;
		termGrid.Children.Add(termPicker);
		termGrid.Children.Add(CreateDropdownIcon());
		contentGrid.Children.Add(termGrid);

		// Date range
		var dateFrame = new Frame
		{
			CornerRadius = 5,
			HasShadow = false,
			Padding = new Thickness(5),
			BackgroundColor = Color.White,
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			BorderColor = Color.Transparent
		};
		Grid.SetRow(dateFrame, 0);
		var dateGrid = new Grid
		{
			RowSpacing = 10
		};
		dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.47, GridUnitType.Star) });
		dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.06, GridUnitType.Star) });
		dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.47, GridUnitType.Star) });
		dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

		var fromDateLabel = CreateDateTitleLabel("From Date");
		Grid.SetColumn(fromDateLabel, 0);
		dateGrid.Children.Add(fromDateLabel);

		var toDateLabel = CreateDateTitleLabel("To Date");
		Grid.SetColumn(toDateLabel, 2);
		dateGrid.Children.Add(toDateLabel);

		var fromDateLayout = CreateDatePickerLayout("FromDate");
		Grid.SetRow(fromDateLayout, 1);
		Grid.SetColumn(fromDateLayout, 0);
		dateGrid.Children.Add(fromDateLayout);

		var toDateLayout = CreateDatePickerLayout("ToDate");
		Grid.SetRow(toDateLayout, 1);
		Grid.SetColumn(toDateLayout, 2);
		dateGrid.Children.Add(toDateLayout);

		var dateErrorLabel = new Label
		{
			Text = "From Date should be less than To Date",
			HorizontalOptions = LayoutOptions.StartAndExpand,
			FontSize = 10
		};
		Grid.SetRow(dateErrorLabel, 3);
		Grid.SetColumn(dateErrorLabel, 0);
		Grid.SetColumnSpan(dateErrorLabel, 3);
		dateErrorLabel.SetBinding(IsVisibleProperty, new Binding("DateErrorMessageVisibility"));
		dateErrorLabel.Margin = new Thickness(5, 0, 0, 0);
		dateErrorLabel.TextColor = Color.Red;
		dateGrid.Children.Add(dateErrorLabel);

		dateFrame.Content = dateGrid;
		contentGrid.Children.Add(dateFrame);

		// Course selection
		var courseGrid = new Grid
		{
			HeightRequest = 40,
			Margin = new Thickness(0, 5, 0, 0),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			BackgroundColor = Color.White
		};
		Grid.SetRow(courseGrid, 1);
		var coursePicker = new Picker
		{
			Title = "All Courses",
			Style = (Style)FindStaticResource("PickerFontStyle"),
			BackgroundColor = Color.White,
			TextColor = Color.Gray
		};
		coursePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("CourseList", BindingMode.TwoWay));
		coursePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedCourse", BindingMode.TwoWay));
		coursePicker.ItemDisplayBinding = new Binding("CurriculumName");
		coursePicker.VerticalOptions = LayoutOptions.Center;
		coursePicker.HorizontalOptions = LayoutOptions.FillAndExpand;
		courseGrid.Children.Add(coursePicker);
		courseGrid.Children.Add(CreateDropdownIcon());
		contentGrid.Children.Add(courseGrid);

		// Search button
		var searchButton = new Button
		{
			Text = "Search",
			TextColor = Color.White,
			CornerRadius = 5,
			Margin = new Thickness(0, 5, 0, 0)
		};
		Grid.SetRow(searchButton, 3);
		searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		searchButton.HorizontalOptions = LayoutOptions.FillAndExpand;
		searchButton.SetBinding(Button.CommandProperty, new Binding("SearchClickCommand"));
		contentGrid.Children.Add(searchButton);

		// No record message
		var noRecordLayout = new StackLayout
		{
			Padding = new Thickness(0, 10, 0, 0)
		};
		Grid.SetRow(noRecordLayout, 4);
		noRecordLayout.SetBinding(IsVisibleProperty, new Binding("IsNoRecordMsg"));
		var noRecordFrame = new Frame
		{
			Padding = new Thickness(10),
			CornerRadius = 5,
			HasShadow = false,
			BorderColor = (Color)FindStaticResource("BorderColor"),
			BackgroundColor = Color.White
		};
		var noRecordLabel = new Label();
		noRecordLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
		noRecordLabel.Style = (Style)FindStaticResource("DescriptionLabelStyle");
		noRecordLabel.VerticalTextAlignment = TextAlignment.Center;
		noRecordLabel.HorizontalTextAlignment = TextAlignment.Start;
		noRecordFrame.Content = noRecordLabel;
		noRecordLayout.Children.Add(noRecordFrame);
		contentGrid.Children.Add(noRecordLayout);

		// Resource list
		listView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
		{
			HasUnevenRows = true,
			BackgroundColor = (Color)FindStaticResource("ListViewBackgroundColor")
		};
		Grid.SetRow(listView, 5);
		listView.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredResourceList", BindingMode.TwoWay));
		listView.SeparatorVisibility = SeparatorVisibility.None;
		listView.IsPullToRefreshEnabled = true;
		listView.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
		listView.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshedCommand"));
		listView.VerticalOptions = LayoutOptions.FillAndExpand;
		listView.ItemTemplate = new DataTemplate(LoadResourceItemTemplate);
		contentGrid.Children.Add(listView);

		rootLayout.Children.Add(contentGrid);
		Content = rootLayout;
	}

	private static Image CreateDropdownIcon()
	{
		return new Image
		{
			Source = ImageSource.FromFile("dropdown_gray_picker"),
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 20,
			HeightRequest = 20,
			Margin = new Thickness(0, 0, 10, 0)
		};
	}

	private static Label CreateDateTitleLabel(string text)
	{
		return new Label
		{
			Text = text,
			Style = (Style)FindStaticResource("TitleLabelStyle"),
			VerticalTextAlignment = TextAlignment.Start,
			VerticalOptions = LayoutOptions.StartAndExpand
		};
	}

	private static StackLayout CreateDatePickerLayout(string datePath)
	{
		var layout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Padding = new Thickness(0)
		};
		var datePicker = new DatePicker();
		// The path resolves against the inherited binding context; callers pass "FromDate" or
		// "ToDate".
		datePicker.SetBinding(DatePicker.DateProperty, new Binding(datePath));
		datePicker.Style = (Style)FindStaticResource("DatePickerFontStyle");
		datePicker.BackgroundColor = Color.White;
		datePicker.VerticalOptions = LayoutOptions.Center;
		layout.Children.Add(datePicker);
		layout.Children.Add(new CachedImage
		{
			Source = "calendar_icon.png",
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			WidthRequest = 30,
			HeightRequest = 30
		});
		return layout;
	}

	/// <summary>
	/// Reads only the application-wide dictionary, so resources added to this page or its layouts
	/// are not found here.
	/// </summary>
	private static object FindStaticResource(string key)
	{
		return Application.Current.Resources[key];
	}
}
