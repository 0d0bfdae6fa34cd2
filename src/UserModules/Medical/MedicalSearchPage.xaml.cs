/*
 * Builds the medical search screen in code, binding its date pickers, type picker, search button
 * and result list by name to binding-context properties.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace pelriTia.MobileApp.Views.UserModules.Medical;
public partial class MedicalSearchPage : ContentPageBase<MedicalSearchForm>
{
	private MedicalSearchPage conductSearchPage;

	public MedicalSearchPage()
	{
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		nameScope.RegisterName("conductSearchPage", this);
		if (StyleId == null)
		{
			StyleId = "conductSearchPage";
		}
		conductSearchPage = this;

		NavigationPage.SetHasNavigationBar(this, false);
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var rootLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		rootLayout.SetBinding(BackgroundColorProperty, new Binding("BackgroundColor", source: AppSettings.Current));
		rootLayout.Resources.Add("VisibilityConverter", new VisiblityConverter());
		rootLayout.Resources.Add("ReverseVisiblityConverter", new ReverseVisiblityConverter());

		var headerView = new ContentView
		{
			ControlTemplate = (ControlTemplate)GetResource("BeamHeader"),
			BackgroundColor = Color.White
		};
		rootLayout.Children.Add(headerView);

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

		var fromDateLabel = new Label
		{
			Text = "From Date",
			Style = (Style)GetResource("TitleLabelStyle"),
			VerticalTextAlignment = TextAlignment.Start,
			VerticalOptions = LayoutOptions.StartAndExpand
		};
		Grid.SetColumn(fromDateLabel, 0);
		dateGrid.Children.Add(fromDateLabel);

		var toDateLabel = new Label
		{
			Text = "To Date",
			Style = (Style)GetResource("TitleLabelStyle"),
			VerticalTextAlignment = TextAlignment.Start,
			VerticalOptions = LayoutOptions.StartAndExpand
		};
		Grid.SetColumn(toDateLabel, 2);
		dateGrid.Children.Add(toDateLabel);

		var fromDateLayout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Padding = new Thickness(0)
		};
		Grid.SetRow(fromDateLayout, 1);
		Grid.SetColumn(fromDateLayout, 0);
		var fromDatePicker = new DatePicker
		{
			Style = (Style)GetResource("DatePickerFontStyle"),
			BackgroundColor = Color.White,
			VerticalOptions = LayoutOptions.Center
		};
		fromDatePicker.SetBinding(DatePicker.DateProperty, new Binding("FromDate"));
		fromDateLayout.Children.Add(fromDatePicker);
		fromDateLayout.Children.Add(new CachedImage
		{
			Source = ImageSource.FromFile("calendar_icon.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			WidthRequest = 30,
			HeightRequest = 30
		});
		dateGrid.Children.Add(fromDateLayout);

		var toDateLayout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Padding = new Thickness(0)
		};
		Grid.SetRow(toDateLayout, 1);
		Grid.SetColumn(toDateLayout, 2);
		var toDatePicker = new DatePicker
		{
			Style = (Style)GetResource("DatePickerFontStyle"),
			BackgroundColor = Color.White,
			VerticalOptions = LayoutOptions.Center
		};
		toDatePicker.SetBinding(DatePicker.DateProperty, new Binding("ToDate"));
		toDateLayout.Children.Add(toDatePicker);
		toDateLayout.Children.Add(new CachedImage
		{
			Source = ImageSource.FromFile("calendar_icon.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			WidthRequest = 30,
			HeightRequest = 30
		});
		dateGrid.Children.Add(toDateLayout);

		var dateErrorLabel = new Label
		{
			Text = "From Date should be less than To Date",
			HorizontalOptions = LayoutOptions.StartAndExpand,
			FontSize = 10,
			Margin = new Thickness(5, 0, 0, 0),
			TextColor = Color.Red
		};
		Grid.SetRow(dateErrorLabel, 3);
		Grid.SetColumn(dateErrorLabel, 0);
		Grid.SetColumnSpan(dateErrorLabel, 3);
		dateErrorLabel.SetBinding(IsVisibleProperty, new Binding("DateErrorMessageVisibility"));
		dateGrid.Children.Add(dateErrorLabel);

		dateFrame.Content = dateGrid;
		contentGrid.Children.Add(dateFrame);

		var typeLabel = new Label
		{
			Text = "Type",
			Style = (Style)GetResource("TitleLabelStyle"),
			Margin = new Thickness(0, 0, 0, 0),
			VerticalOptions = LayoutOptions.StartAndExpand,
			VerticalTextAlignment = TextAlignment.Start
		};
		Grid.SetRow(typeLabel, 1);
		contentGrid.Children.Add(typeLabel);

		var typeGrid = new Grid
		{
			HeightRequest = 40,
			Margin = new Thickness(0, 0, 0, 0),
			BackgroundColor = Color.White,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		Grid.SetRow(typeGrid, 2);

		var typePicker = new Picker
		{
			Title = "Select Type",
			Style = (Style)GetResource("PickerFontStyle"),
			BackgroundColor = Color.White,
			TextColor = Color.Gray,
			ItemDisplayBinding = new Binding("ItemName"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		typePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("MedicalIncidentsTypeList", BindingMode.TwoWay));
		typePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedType", BindingMode.TwoWay));
		typeGrid.Children.Add(typePicker);

		typeGrid.Children.Add(new Image
		{
			Source = ImageSource.FromFile("dropdown_gray_picker"),
			HorizontalOptions = LayoutOptions.End,
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 20,
			HeightRequest = 20,
			Margin = new Thickness(0, 0, 10, 0)
		});
		contentGrid.Children.Add(typeGrid);

		var typeErrorLabel = new Label
		{
			Text = "Please select type",
			Margin = new Thickness(3, 0, 0, 0),
			VerticalOptions = LayoutOptions.EndAndExpand,
			VerticalTextAlignment = TextAlignment.Start,
			FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
			TextColor = Color.Red
		};
		Grid.SetRow(typeErrorLabel, 3);
		Grid.SetColumn(typeErrorLabel, 0);
		Grid.SetColumnSpan(typeErrorLabel, 3);
		typeErrorLabel.SetBinding(IsVisibleProperty, new Binding("IsTypeErrVisible"));
		contentGrid.Children.Add(typeErrorLabel);

		var searchButton = new Button
		{
			Text = "Search",
			TextColor = Color.White,
			CornerRadius = 5,
			Margin = new Thickness(0, 0, 0, 0),
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		Grid.SetRow(searchButton, 4);
		searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		searchButton.SetBinding(Button.CommandProperty, new Binding("SearchClickCommand"));
		contentGrid.Children.Add(searchButton);

		var resultsLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		Grid.SetRow(resultsLayout, 5);

		var noDataLayout = new StackLayout
		{
			Padding = new Thickness(0, 0, 0, 0)
		};
		noDataLayout.SetBinding(IsVisibleProperty, new Binding("IsIncidentsAndAilmentsNoDataFoundVisibility"));

		var noDataFrame = new Frame
		{
			Padding = new Thickness(5, 5, 5, 5),
			CornerRadius = 5,
			HasShadow = false,
			IsClippedToBounds = true,
			BorderColor = (Color)GetResource("BorderColor"),
			BackgroundColor = Color.White
		};
		var noDataLabel = new Label
		{
			Style = (Style)GetResource("DescriptionLabelStyle"),
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalTextAlignment = TextAlignment.Start
		};
		noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
		noDataFrame.Content = noDataLabel;
		noDataLayout.Children.Add(noDataFrame);
		resultsLayout.Children.Add(noDataLayout);

		var incidentsListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			BackgroundColor = (Color)GetResource("ListViewBackgroundColor"),
			VerticalOptions = LayoutOptions.FillAndExpand,
			SeparatorVisibility = SeparatorVisibility.None,
			Margin = new Thickness(0, 0, 0, 0),
			ItemTemplate = CreateMedicalIncidentTemplate()
		};
		incidentsListView.SetBinding(ListView.ItemsSourceProperty, new Binding("IncidantsAndAilmentsDataList", BindingMode.TwoWay));
		resultsLayout.Children.Add(incidentsListView);

		contentGrid.Children.Add(resultsLayout);
		rootLayout.Children.Add(contentGrid);
		Content = rootLayout;
	}

	private static object GetResource(string key)
	{
		// Looks only in the application-level resources and returns null when there is no
		// application or the key is absent.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
		{
			return value;
		}
		return null;
	}
}
