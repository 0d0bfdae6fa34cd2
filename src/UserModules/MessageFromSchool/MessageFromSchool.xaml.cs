/*
 * Builds, in code, a page with a header, three tab buttons, three list sections for circulars,
 * alerts and alert history, and a footer with a search button and menu. Tabs, sections and lists
 * bind by property path to the page's binding context: a visibility flag shows each section, and
 * each list passes its selected item to a command. Shared styles and templates are read from
 * application-wide resources, so those keys must exist when the page is built.
 */
using System.Timers;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Behaviors;
using pelriTia.Common.Framework;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.Portal.ViewModels.UserModels;
using pelriTia.Portal.ViewModels;
using pelriTia.Portal.ViewModels.GuardianModels;
using Application = Microsoft.Maui.Controls.Application;
using INavigation = pelriTia.Common.Framework.Contracts.IPortal.INavigation;

namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool;

public partial class MessageFromSchool : ContentPage
{
	public MessageFromSchool()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The three rows give the body all space left over between the auto-sized header and footer.
	/// </summary>
	private void InitializeComponent()
	{
		NavigationPage.SetHasNavigationBar(this, false);
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var mainGrid = new Grid
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star),
				new RowDefinition(GridLength.Auto)
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star)
			},
			Margin = new Thickness(0, 0, 0, 0)
		};
		mainGrid.SetValue(BackgroundColorProperty, GetStaticResource("BorderColor"));
		mainGrid.Resources.Add("ReverseBoolValueConverter", new ReverseBoolValueConverter());
		mainGrid.Resources.Add("VisiblityConverter", new VisiblityConverter());
		mainGrid.Resources.Add("intToBoolValueConverter", new IntToBoolValueConverter());
		mainGrid.Resources.Add("SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter());
		mainGrid.Resources.Add("ColorCodeConverter", new ColorCodeConverter());

		var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
		mainGrid.GestureRecognizers.Add(swipeGesture);

		var header = new ContentView
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			BackgroundColor = Colors.White
		};
		header.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
		mainGrid.Add(header, 0, 0);

		var body = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

		var tabGrid = new Grid
		{
			Margin = new Thickness(0, 0, 0, 0),
			ColumnSpacing = 0,
			RowDefinitions =
			{
				new RowDefinition(new GridLength(50))
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(GridLength.Star)
			}
		};
		tabGrid.Add(new StackLayout { Spacing = 0, Children = { CreateTabButton("Circulars", "CircularsTabbedCommand", "CircularsButtonOpacity") } }, 0);
		tabGrid.Add(new StackLayout { Spacing = 0, Children = { CreateTabButton("Alerts", "AlertsTabbedCommand", "AlertsButtonOpacity") } }, 1);
		tabGrid.Add(new StackLayout { Spacing = 0, Children = { CreateTabButton("Alert History", "AlertHistoryTabbedCommand", "AlertHistoryButtonOpacity") } }, 2);
		body.Children.Add(new StackLayout { Margin = new Thickness(5, 0, 5, 0), Children = { tabGrid } });

		var circularSection = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
		circularSection.SetBinding(IsVisibleProperty, "IsCircularsVisible");
		circularSection.Children.Add(CreateNoDataView("IsCircularDataAvailable"));
		var circularList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			SeparatorVisibility = SeparatorVisibility.None,
			Margin = new Thickness(5),
			VerticalOptions = LayoutOptions.FillAndExpand,
			ItemTemplate = new DataTemplate(LoadCircularItem)
		};
		circularList.SetBinding(ListView.ItemsSourceProperty, new Binding("CircularList", BindingMode.TwoWay));
		circularList.SetValue(BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		circularList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedCircular", BindingMode.TwoWay));
		circularList.Behaviors.Add(CreateItemSelectedBehavior("CircularListTappedCommand", "SelectedCircular"));
		circularSection.Children.Add(circularList);
		body.Children.Add(circularSection);

		var alertSection = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
		alertSection.SetBinding(IsVisibleProperty, "IsAlertsVisible");
		alertSection.Children.Add(CreateNoDataView("IsAlertsAvailable"));
		var alertList = new ListView
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			SeparatorVisibility = SeparatorVisibility.None,
			Margin = new Thickness(5),
			ItemTemplate = new DataTemplate(LoadAlertItem)
		};
		alertList.SetBinding(ListView.ItemsSourceProperty, new Binding("BindableCustomAlertList", BindingMode.TwoWay));
		alertList.SetValue(BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		alertList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedAlert", BindingMode.TwoWay));
		alertList.Behaviors.Add(CreateItemSelectedBehavior("AlertsListTappedCommand", "SelectedAlert"));
		alertSection.Children.Add(alertList);
		body.Children.Add(alertSection);

		var historySection = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
		historySection.SetBinding(IsVisibleProperty, "IsAlertHistoryVisible");
		historySection.Children.Add(CreateNoDataView("IsHistoryAlertsAvailable"));
		var historyList = new ListView
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			SeparatorVisibility = SeparatorVisibility.None,
			Margin = new Thickness(5),
			ItemTemplate = new DataTemplate(LoadHistoryAlertItem)
		};
		historyList.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredHistoryAlertsList", BindingMode.TwoWay));
		historyList.SetValue(BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		historyList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedHistoryAlert", BindingMode.TwoWay));
		historyList.Behaviors.Add(CreateItemSelectedBehavior("HistoryListTappedCommand", "SelectedHistoryAlert"));
		historySection.Children.Add(historyList);
		body.Children.Add(historySection);

		mainGrid.Add(body, 0, 1);

		var footer = new StackLayout
		{
			VerticalOptions = LayoutOptions.EndAndExpand,
			Margin = new Thickness(0, 0, 0, 0)
		};
		var searchButton = new Button
		{
			Text = "Search",
			TextColor = Colors.White,
			Margin = new Thickness(10, 5, 10, 5),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			CornerRadius = 5
		};
		searchButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		searchButton.SetBinding(Button.CommandProperty, "FilterClickCommand");
		footer.Children.Add(searchButton);
		var footerMenu = new ContentView
		{
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		footerMenu.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamFooterMenuTemplate"));
		footer.Children.Add(footerMenu);
		mainGrid.Add(footer, 0, 2);

		Content = mainGrid;
	}

	/// <summary>
	/// The button's text colour follows the app theme, while its command and opacity come from the
	/// view-model paths passed in.
	/// </summary>
	private static Button CreateTabButton(string text, string commandPath, string opacityPath)
	{
		var button = new Button
		{
			Text = text,
			FontSize = 16,
			BackgroundColor = Colors.White,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.Center,
			CornerRadius = 0,
			Margin = new Thickness(0, 5, 0, 0),
			HeightRequest = 40,
			Padding = new Thickness(0)
		};
		button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		button.SetBinding(Button.CommandProperty, commandPath);
		button.SetBinding(VisualElement.OpacityProperty, opacityPath);
		return button;
	}

	private static StackLayout CreateNoDataView(string availablePath)
	{
		var label = new Label
		{
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Start
		};
		label.SetBinding(Label.TextProperty, "NoDataFound");
		label.SetValue(VisualElement.StyleProperty, GetStaticResource("DescriptionLabelStyle"));

		var frame = new Frame
		{
			Padding = new Thickness(10),
			HasShadow = false,
			CornerRadius = 5,
			IsClippedToBounds = true,
			BackgroundColor = Colors.White,
			Content = label
		};
		frame.SetValue(Frame.BorderColorProperty, GetStaticResource("BorderColor"));

		var container = new StackLayout { Padding = new Thickness(10, 10, 10, 10) };
		// The bound view-model property is inverted: the notice is shown exactly when it
		// is false.
		container.SetBinding(VisualElement.IsVisibleProperty, new Binding(availablePath, converter: new ReverseBoolValueConverter()));
		container.Children.Add(frame);
		return container;
	}

	/// <summary>
	/// The command parameter is bound to the same view-model property that the list's two-way
	/// SelectedItem binding writes.
	/// </summary>
	private static EventToCommandBehavior CreateItemSelectedBehavior(string commandPath, string parameterPath)
	{
		var behavior = new EventToCommandBehavior { EventName = "ItemSelected" };
		behavior.SetBinding(EventToCommandBehavior.CommandProperty, commandPath);
		behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, parameterPath);
		return behavior;
	}

	/// <summary>
	/// Reads the application resources at build time.
	/// </summary>
	private static object GetStaticResource(string key)
	{
		return Application.Current.Resources[key];
	}
}
