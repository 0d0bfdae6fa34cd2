/*
 * Builds the online payment screen in code as a four-row grid: a header, a student selection area,
 * two tabs (pending invoices and payment history), and a footer menu. Section visibility, tab
 * commands and list contents all bind by property name to the page's BindingContext, while theme
 * and background colors bind to AppSettings.Current. Payment history rows bind their commands
 * through onlinePaymentPage so that they reach the page's context rather than the row item.
 * InitializeComponent, run from the constructor, sets that field before either list can build a
 * row.
 */
namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;

public partial class OnlinePaymentPage : ContentPageBase<OnlinePaymentForm>
{
	/// <summary>
	/// Holds this page. Row cells use it as a binding source to reach the page's BindingContext
	/// from inside an item's own context.
	/// </summary>
	private OnlinePaymentPage onlinePaymentPage;
	private ListView beamPaymentHistoryListview;

	public OnlinePaymentPage()
	{
		InitializeComponent();
	}

	private static object GetStaticResource(string key)
	{
		return Application.Current.Resources[key];
	}

	/// <summary>
	/// The command and opacity paths are resolved against the page's inherited BindingContext, so
	/// the context decides each tab's command and how faded it looks.
	/// </summary>
	private static Button CreateTabButton(string text, string commandPath, string opacityPath)
	{
		var button = new Button
		{
			Text = text,
			FontSize = 16d,
			FontAttributes = FontAttributes.Bold,
			BackgroundColor = Color.White,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.Center,
			CornerRadius = 0,
			Margin = new Thickness(0, 10, 0, 0),
			HeightRequest = 40d,
			Padding = new Thickness(0)
		};
		// Only the text color comes from the app theme; the other two bindings use the page's
		// context.
		button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		button.SetBinding(Button.CommandProperty, new Binding(commandPath));
		button.SetBinding(VisualElement.OpacityProperty, new Binding(opacityPath));
		return button;
	}

	/// <summary>
	/// One payment of the history, as OnlinePaymentPage.xaml draws it: the order number, which
	/// opens and closes the details, the receipt's download icon, and the details.
	/// </summary>
	private ViewCell LoadPaymentHistoryTemplate()
	{
		var orderLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
		orderLabel.SetBinding(Label.TextProperty, new Binding("OrderId"));
		var expandTap = new TapGestureRecognizer();
		// The cell's BindingContext is the payment item, so the command is taken from the page's
		// context, and the item itself (".") is passed as the parameter.
		expandTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ExpandCollapseClickCommand", source: onlinePaymentPage));
		expandTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		orderLabel.GestureRecognizers.Add(expandTap);

		var downloadImage = new FFImageLoading.Forms.CachedImage { Source = "download.png", WidthRequest = 25, HeightRequest = 25 };
		downloadImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("DownloadIconVisibility"));
		var downloadTap = new TapGestureRecognizer();
		downloadTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DownloadCommand", source: onlinePaymentPage));
		downloadTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		downloadImage.GestureRecognizers.Add(downloadTap);

		var amountLabel = new Label();
		// An Amount of 25 shows as "Total 25".
		amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "Total {0}"));
		var statusLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
		statusLabel.SetBinding(Label.TextProperty, new Binding("PaymentFullStatus"));
		var moduleLabel = new Label();
		moduleLabel.SetBinding(Label.TextProperty, new Binding("PaymentModule", stringFormat: "Payment Module : {0}"));
		var dateLabel = new Label();
		dateLabel.SetBinding(Label.TextProperty, new Binding("FormattedTransactionDate"));
		var details = new StackLayout
		{
			Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { amountLabel, statusLabel } }, moduleLabel, dateLabel }
		};
		// The item's DetailsVisibility decides whether the amount, status, module and date block
		// is shown under the order number.
		details.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

		return new ViewCell
		{
			View = new StackLayout
			{
				Padding = new Thickness(10, 10, 10, 5),
				Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { orderLabel, downloadImage } }, details }
			}
		};
	}

	/// <summary>
	/// The layout is built here in code, and onlinePaymentPage is assigned first so the row
	/// bindings have their source.
	/// </summary>
	private void InitializeComponent()
	{
		onlinePaymentPage = this;

		NavigationPage.SetHasNavigationBar(this, false);
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var boldLabelStyle = new Style(typeof(Label))
		{
			BasedOn = (Style)GetStaticResource("TitleLabelStyle")
		};
		boldLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });

		var rootGrid = new Grid
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			Margin = new Thickness(0, 0, 0, 0)
		};
		rootGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("BorderColor"));
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		rootGrid.Resources = new ResourceDictionary
		{
			{ "OnlinePaymentBoldLabels", boldLabelStyle }
		};

		var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
		swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: onlinePaymentPage));
		rootGrid.GestureRecognizers.Add(swipeGesture);

		var headerView = new ContentView
		{
			VerticalOptions = LayoutOptions.StartAndExpand,
			BackgroundColor = Color.White
		};
		headerView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
		Grid.SetRow(headerView, 0);
		Grid.SetColumn(headerView, 0);
		rootGrid.Children.Add(headerView);

		var studentSelectionView = new ContentView
		{
			Margin = new Thickness(0, 0, 0, 0)
		};
		studentSelectionView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamStudentSelection"));
		studentSelectionView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("BorderColor"));
		Grid.SetRow(studentSelectionView, 1);
		Grid.SetColumn(studentSelectionView, 0);
		rootGrid.Children.Add(studentSelectionView);

		var contentLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		Grid.SetRow(contentLayout, 2);
		Grid.SetColumn(contentLayout, 0);

		var tabsLayout = new StackLayout
		{
			Margin = new Thickness(5, 0, 5, 0)
		};
		var tabsGrid = new Grid
		{
			Margin = new Thickness(0, 0, 0, 0),
			RowSpacing = 0d
		};
		tabsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50d) });
		tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

		var pendingInvoiceLayout = new StackLayout { Spacing = 0d };
		Grid.SetColumn(pendingInvoiceLayout, 0);
		pendingInvoiceLayout.Children.Add(CreateTabButton("Pending Invoice", "PendingInvoiceCommand", "InvoiceButtonOpacity"));
		tabsGrid.Children.Add(pendingInvoiceLayout);

		var paymentHistoryLayout = new StackLayout { Spacing = 0d };
		Grid.SetColumn(paymentHistoryLayout, 1);
		paymentHistoryLayout.Children.Add(CreateTabButton("Payment History", "PaymentHistoryCommand", "HistoryButtonOpacity"));
		tabsGrid.Children.Add(paymentHistoryLayout);

		tabsLayout.Children.Add(tabsGrid);
		contentLayout.Children.Add(tabsLayout);

		var pendingInvoiceSection = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		pendingInvoiceSection.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPendingInvoiceVisible"));

		var pendingInvoiceScroll = new ScrollView
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		var pendingInvoiceContent = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			Padding = new Thickness(10)
		};

		var noInvoiceLayout = new StackLayout
		{
			Padding = new Thickness(0)
		};
		noInvoiceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoInvoiceFoundVisibility"));

		var noInvoiceFrame = new Frame
		{
			Padding = new Thickness(5, 7, 5, 7),
			CornerRadius = 5f,
			IsClippedToBounds = true,
			BackgroundColor = Color.White,
			HeightRequest = 60d,
			Margin = new Thickness(0, 10, 0, 10),
			HasShadow = false
		};
		noInvoiceFrame.SetValue(Frame.BorderColorProperty, GetStaticResource("BorderColor"));

		var noInvoiceLabel = new Label
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			TextType = TextType.Html
		};
		noInvoiceLabel.SetBinding(Label.TextProperty, new Binding("NoInvoiceMessage"));
		noInvoiceLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("AttachmentTextStyle"));

		noInvoiceFrame.Content = noInvoiceLabel;
		noInvoiceLayout.Children.Add(noInvoiceFrame);
		pendingInvoiceContent.Children.Add(noInvoiceLayout);

		var invoiceListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never,
			VerticalOptions = LayoutOptions.FillAndExpand,
			SeparatorVisibility = SeparatorVisibility.None,
			Margin = new Thickness(0, 0, 0, 0)
		};
		invoiceListView.SetBinding(ListView.ItemsSourceProperty, new Binding("InvoiceDetailsList", BindingMode.TwoWay));
		Grid.SetRow(invoiceListView, 1);
		invoiceListView.ItemTemplate = new DataTemplate(CreatePaymentDetailsCell);
		pendingInvoiceContent.Children.Add(invoiceListView);

		pendingInvoiceScroll.Content = pendingInvoiceContent;
		pendingInvoiceSection.Children.Add(pendingInvoiceScroll);
		contentLayout.Children.Add(pendingInvoiceSection);

		var paymentHistorySection = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		paymentHistorySection.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPaymentHistoryVisible"));

		var noPaymentHistoryLayout = new StackLayout
		{
			Padding = new Thickness(10, 0, 10, 0),
			Margin = new Thickness(0, 10, 0, 0)
		};
		noPaymentHistoryLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPaymentHistoryNoDataVisible"));

		var noPaymentHistoryFrame = new Frame
		{
			Padding = new Thickness(5, 5, 5, 5),
			CornerRadius = 5f,
			HasShadow = false,
			IsClippedToBounds = true,
			BackgroundColor = Color.White
		};
		noPaymentHistoryFrame.SetValue(Frame.BorderColorProperty, GetStaticResource("BorderColor"));

		var noPaymentHistoryLabel = new Label();
		noPaymentHistoryLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
		noPaymentHistoryLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("DescriptionLabelStyle"));
		noPaymentHistoryLabel.VerticalTextAlignment = TextAlignment.Center;
		noPaymentHistoryLabel.HorizontalTextAlignment = TextAlignment.Start;

		noPaymentHistoryFrame.Content = noPaymentHistoryLabel;
		noPaymentHistoryLayout.Children.Add(noPaymentHistoryFrame);
		paymentHistorySection.Children.Add(noPaymentHistoryLayout);

		beamPaymentHistoryListview = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate);
		beamPaymentHistoryListview.SetBinding(ListView.ItemsSourceProperty, new Binding("PaymentHistoryList", BindingMode.TwoWay));
		beamPaymentHistoryListview.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedPaymentHistory", BindingMode.TwoWay));
		beamPaymentHistoryListview.HasUnevenRows = true;
		beamPaymentHistoryListview.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
		beamPaymentHistoryListview.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		beamPaymentHistoryListview.VerticalOptions = LayoutOptions.FillAndExpand;
		beamPaymentHistoryListview.SeparatorVisibility = SeparatorVisibility.None;
		beamPaymentHistoryListview.SelectionMode = ListViewSelectionMode.None;
		beamPaymentHistoryListview.Margin = new Thickness(0, 10, 0, 0);
		beamPaymentHistoryListview.ItemTemplate = new DataTemplate(LoadPaymentHistoryTemplate);
		paymentHistorySection.Children.Add(beamPaymentHistoryListview);

		contentLayout.Children.Add(paymentHistorySection);
		rootGrid.Children.Add(contentLayout);

		var footerLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.EndAndExpand
		};
		Grid.SetRow(footerLayout, 3);

		var footerMenuView = new ContentView
		{
			VerticalOptions = LayoutOptions.EndAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Margin = new Thickness(0, 10, 0, 0)
		};
		footerMenuView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamFooterMenuTemplate"));
		footerLayout.Children.Add(footerMenuView);
		rootGrid.Children.Add(footerLayout);

		Content = rootGrid;
	}
}
