/*
 * Builds the resources page's visual tree in code. The page is a four-row grid: a templated
 * header, a templated student selector, a content area and a footer. The content area stacks a
 * search box, a no-records message and a pull-to-refresh list. The footer holds a search button
 * and a templated menu. Data and commands bind by property name to the page's binding context,
 * while colors come from AppSettings.Current or from application resources fetched through
 * FindAppResource. InitializeComponent sets the listView field and Content, so it must run before
 * the page is shown.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;
namespace pelriTia.MobileApp.Views.UserModules.Resources;

public partial class ParentStudentResourcesPage
{
	/// <summary>
	/// Points back at this page so the swipe binding can use the page itself as its source and
	/// reach its BindingContext through the path.
	/// </summary>
	private ParentStudentResourcesPage resourcesPage;
	private ListView listView;

	private void InitializeComponent ()
	{
		resourcesPage = this;
		// The ??= keeps any StyleId already assigned before this method runs.
		StyleId ??= "resourcesPage";

		// The page background follows the shared app settings object, not the binding context.
		SetBinding (BackgroundColorProperty, new Binding ("Settings.BgColor", source: AppSettings.Current));
		NavigationPage.SetHasNavigationBar (this, false);

		// These converters and the entry style go into the main grid's Resources; the reverse
		// converter and entry style are also kept in locals and applied directly below.
		var resources = new ResourceDictionary ();
		resources.Add ("visiblityConverter", new VisiblityConverter ());
		var reverseBoolValueConverter = new ReverseBoolValueConverter ();
		resources.Add ("ReverseBoolValueConverter", reverseBoolValueConverter);
		resources.Add ("IntToBoolValueConverter", new IntToBoolValueConverter ());
		var entryFontStyle = new Style (typeof (NoUnderlineEntry));
		entryFontStyle.Setters.Add (new Setter { Property = Entry.FontSizeProperty, Value = 14d });
		entryFontStyle.Setters.Add (new Setter { Property = Entry.TextColorProperty, Value = Color.Gray });
		resources.Add ("EntryFontStyle", entryFontStyle);

		// Row 0 holds the header and row 1 the student selector, both sized to content. Row 2
		// (star) gives the content area all remaining height, and row 3 holds the footer.
		var mainGrid = new Grid {
			VerticalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions = new RowDefinitionCollection {
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Star },
				new RowDefinition { Height = GridLength.Auto } },
			ColumnDefinitions = new ColumnDefinitionCollection {
				new ColumnDefinition { Width = GridLength.Star } },
			Resources = resources
		};
		mainGrid.SetValue (VisualElement.BackgroundColorProperty, FindAppResource ("BorderColor"));

		var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		// A right swipe anywhere on the grid runs SideMenuClickCommand of the page's
		// BindingContext.
		swipeGesture.SetBinding (SwipeGestureRecognizer.CommandProperty, new Binding ("BindingContext.SideMenuClickCommand", source: resourcesPage));
		mainGrid.GestureRecognizers.Add (swipeGesture);

		var header = new ContentView {
			VerticalOptions = LayoutOptions.StartAndExpand,
			BackgroundColor = Color.White
		};
		header.SetValue (TemplatedView.ControlTemplateProperty, FindAppResource ("BeamHeader"));
		Grid.SetRow (header, 0);
		Grid.SetColumn (header, 0);
		mainGrid.Children.Add (header);

		var studentSelection = new ContentView ();
		studentSelection.SetValue (TemplatedView.ControlTemplateProperty, FindAppResource ("BeamStudentSelection"));
		studentSelection.SetValue (VisualElement.BackgroundColorProperty, FindAppResource ("BorderColor"));
		Grid.SetRow (studentSelection, 1);
		Grid.SetColumn (studentSelection, 0);
		mainGrid.Children.Add (studentSelection);

		var contentLayout = new StackLayout ();
		Grid.SetRow (contentLayout, 2);
		Grid.SetColumn (contentLayout, 0);

		var searchLayout = new StackLayout { Margin = new Thickness (10, 0, 10, 0) };
		var searchFrame = new Frame {
			CornerRadius = 5,
			HasShadow = false,
			Padding = new Thickness (5),
			Margin = new Thickness (0, 5, 0, 0),
			HeightRequest = 40
		};
		searchFrame.SetValue (Frame.BorderColorProperty, FindAppResource ("BorderColor"));
		// Visibility comes from IsNoRecordMsg through the reverse converter, while the no-record
		// layout below binds the same flag without a converter.
		searchFrame.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsNoRecordMsg", converter: reverseBoolValueConverter));

		// The entry column is 1 star and the icon column 0.1 star. With 330 units of width, the
		// entry gets 330/1.1 = 300 and the icon 30.
		var searchGrid = new Grid {
			RowDefinitions = new RowDefinitionCollection {
				new RowDefinition { Height = GridLength.Auto } },
			ColumnDefinitions = new ColumnDefinitionCollection {
				new ColumnDefinition { Width = GridLength.Star },
				new ColumnDefinition { Width = new GridLength (0.1, GridUnitType.Star) } },
			VerticalOptions = LayoutOptions.CenterAndExpand
		};

		var searchEntry = new NoUnderlineEntry {
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			HeightRequest = 40,
			Style = entryFontStyle,
			Margin = new Thickness (5, 0, 0, 0)
		};
		Grid.SetRow (searchEntry, 0);
		Grid.SetColumn (searchEntry, 0);
		searchEntry.SetBinding (Entry.TextProperty, new Binding ("SearchText"));
		// Besides the TextProperty binding to SearchText, every TextChanged event of the entry
		// invokes SearchCommand, so the command fires on each edit.
		var searchBehavior = new EventToCommandBehavior ();
		searchBehavior.SetValue (EventToCommandBehavior.EventNameProperty, "TextChanged");
		searchBehavior.SetBinding (EventToCommandBehavior.CommandProperty, new Binding ("SearchCommand"));
		searchEntry.Behaviors.Add (searchBehavior);
		searchGrid.Children.Add (searchEntry);

		// The icon is a glyph of the FontAwesomeSolid font family, colored with the theme color
		// from app settings.
		var searchIcon = new Label {
			Text = "\uF002",
			FontFamily = "FontAwesomeSolid",
			HorizontalOptions = LayoutOptions.EndAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			Margin = new Thickness (0, 0, 10, 0),
			FontSize = 23
		};
		Grid.SetRow (searchIcon, 0);
		Grid.SetColumn (searchIcon, 1);
		searchIcon.SetBinding (Label.TextColorProperty, new Binding ("Settings.ThemeColor", source: AppSettings.Current));
		searchGrid.Children.Add (searchIcon);

		searchFrame.Content = searchGrid;
		searchLayout.Children.Add (searchFrame);
		contentLayout.Children.Add (searchLayout);

		var noRecordLayout = new StackLayout {
			Padding = new Thickness (0),
			Margin = new Thickness (10, 0, 10, 0)
		};
		noRecordLayout.SetBinding (VisualElement.IsVisibleProperty, new Binding ("IsNoRecordMsg"));
		var noRecordFrame = new Frame {
			Padding = new Thickness (10),
			CornerRadius = 5,
			HasShadow = false,
			IsClippedToBounds = true,
			BackgroundColor = Color.White
		};
		noRecordFrame.SetValue (Frame.BorderColorProperty, FindAppResource ("BorderColor"));
		var noRecordLabel = new Label {
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalTextAlignment = TextAlignment.Start
		};
		// The message text comes from NoDataFound on the binding context.
		noRecordLabel.SetBinding (Label.TextProperty, new Binding ("NoDataFound", BindingMode.TwoWay));
		noRecordLabel.SetValue (VisualElement.StyleProperty, FindAppResource ("DescriptionLabelStyle"));
		noRecordFrame.Content = noRecordLabel;
		noRecordLayout.Children.Add (noRecordFrame);
		contentLayout.Children.Add (noRecordLayout);

		// With RecycleElementAndDataTemplate, rows reuse both cells and templates, and
		// pull-to-refresh is enabled.
		listView = new ListView (ListViewCachingStrategy.RecycleElementAndDataTemplate) {
			HasUnevenRows = true,
			Margin = new Thickness (10, 0, 10, 0),
			SeparatorVisibility = SeparatorVisibility.None,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			VerticalOptions = LayoutOptions.FillAndExpand,
			IsPullToRefreshEnabled = true
		};
		listView.StyleId ??= "listView";
		listView.SetValue (VisualElement.BackgroundColorProperty, FindAppResource ("ListViewBackgroundColor"));
		// While IsRefreshing is true the list shows its refresh indicator. A pull gesture runs
		// RefreshedCommand, and the binding context must set IsRefreshing back to false to end it.
		listView.SetBinding (ListView.ItemsSourceProperty, new Binding ("FilteredResourceList", BindingMode.TwoWay));
		listView.SetBinding (ListView.IsRefreshingProperty, new Binding ("IsRefreshing"));
		listView.SetBinding (ListView.RefreshCommandProperty, new Binding ("RefreshedCommand"));
		// The DataTemplate calls LoadDataTemplate of a selector built with this page whenever the
		// list needs new cell content.
		listView.ItemTemplate = new DataTemplate (new AttachmentTemplateSelector (this).LoadDataTemplate);
		contentLayout.Children.Add (listView);
		mainGrid.Children.Add (contentLayout);

		var footerLayout = new StackLayout {
			VerticalOptions = LayoutOptions.EndAndExpand,
			Margin = new Thickness (0, 0, 0, 0)
		};
		Grid.SetRow (footerLayout, 3);
		Grid.SetColumn (footerLayout, 0);

		// Tapping runs FilterClickCommand on the binding context; its background follows the theme
		// color.
		var searchButton = new Button {
			Text = "Search",
			TextColor = Color.White,
			Margin = new Thickness (20, 0, 20, 5),
			CornerRadius = 5,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		searchButton.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("Settings.ThemeColor", source: AppSettings.Current));
		searchButton.SetBinding (Button.CommandProperty, new Binding ("FilterClickCommand"));
		footerLayout.Children.Add (searchButton);

		var footerMenu = new ContentView {
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		footerMenu.SetValue (TemplatedView.ControlTemplateProperty, FindAppResource ("BeamFooterMenuTemplate"));
		footerLayout.Children.Add (footerMenu);
		mainGrid.Children.Add (footerLayout);

		// Content is assigned only after the whole tree is built.
		Content = mainGrid;
	}

	/// <summary>
	/// Returns null when there is no Application.Current or the key is absent, so a missing
	/// resource leaves the target property null instead of throwing.
	/// </summary>
	private static object FindAppResource (string key)
	{
		return Application.Current != null && Application.Current.Resources.TryGetValue (key, out var value) ? value : null;
	}
}
