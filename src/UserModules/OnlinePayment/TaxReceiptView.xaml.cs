using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Controls;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using Xamarin.Forms;
#if ANDROID
using pelriTia.MobileApp.Platforms.Android;
using Android.Print;
using Android.Webkit;
#endif
namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment;

public partial class TaxReceiptView : ContentPageBase<TaxReceiptForm>
{
	private TaxReceiptView taxReceiptView;
	private Frame PrintButtonFrame;
	private ScrollView screenShot;
	private Grid root;

	public TaxReceiptView()
	{
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		var visiblityConverter = new VisiblityConverter();

		taxReceiptView = this;
		NavigationPage.SetHasNavigationBar(this, false);
		SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

		var pageGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Star },
				new RowDefinition { Height = GridLength.Auto }
			},
			Margin = new Thickness(0, 0, 0, 10)
		};
		pageGrid.Resources = new ResourceDictionary { { "VisiblityConverter", visiblityConverter } };
		pageGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor", source: AppSettings.Current));

		var swipeGesture = new SwipeGestureRecognizer();
		swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: taxReceiptView));
		swipeGesture.Direction = SwipeDirection.Right;
		pageGrid.GestureRecognizers.Add(swipeGesture);

		var header = new ContentView();
		header.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
		Grid.SetRow(header, 0);
		Grid.SetColumn(header, 0);
		header.BackgroundColor = Color.White;
		pageGrid.Children.Add(header);

		// Print button
		PrintButtonFrame = new Frame
		{
			HasShadow = false,
			Padding = new Thickness(5),
			BorderColor = Color.LightGray,
			VerticalOptions = LayoutOptions.StartAndExpand,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			BackgroundColor = Color.Transparent,
			Margin = new Thickness(10),
			CornerRadius = 5f
		};
		Grid.SetRow(PrintButtonFrame, 1);
		Grid.SetColumn(PrintButtonFrame, 0);

		var printLayout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 0,
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.Start,
			Margin = new Thickness(0),
			Padding = new Thickness(0)
		};
		var printTap = new TapGestureRecognizer();
		printTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		printLayout.GestureRecognizers.Add(printTap);
		printLayout.Children.Add(new CachedImage
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			WidthRequest = 25,
			HeightRequest = 25,
			Aspect = Aspect.AspectFit,
			DownsampleToViewSize = true,
			Source = "print.png",
			Scale = 0.8
		});
		printLayout.Children.Add(new Label
		{
			Text = "Print",
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			Margin = new Thickness(5, 0, 5, 0)
		});
		PrintButtonFrame.Content = printLayout;
		pageGrid.Children.Add(PrintButtonFrame);

		// Receipt content
		screenShot = new ScrollView();
		Grid.SetRow(screenShot, 2);
		Grid.SetColumn(screenShot, 0);
		root = new Grid();

		var receiptLayout = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };

		var logo = new CachedImage
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			Aspect = Aspect.AspectFit,
			DownsampleToViewSize = true
		};
		logo.SetBinding(CachedImage.SourceProperty, new Binding("SelectedPaymentHistory.PrintLogo"));
		logo.Margin = new Thickness(10, 10, 10, 10);
		receiptLayout.Children.Add(logo);

		var titleLabel = new Label
		{
			Text = "Tax Receipt",
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			HorizontalTextAlignment = TextAlignment.Center,
			Margin = new Thickness(0, 0, 0, 0)
		};
		titleLabel.SetBinding(Label.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		titleLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("TitleLabelStyle"));
		titleLabel.FontSize = 16;
		receiptLayout.Children.Add(titleLabel);

		// Parent details
		var detailsFrame = new Frame
		{
			BorderColor = Color.LightGray,
			HasShadow = false,
			Padding = new Thickness(10),
			Margin = new Thickness(10)
		};
		var detailsLayout = new StackLayout
		{
			Spacing = 0,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		var detailsGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto },
				new RowDefinition { Height = GridLength.Auto }
			},
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition { Width = GridLength.Auto }
			},
			RowSpacing = 10,
			ColumnSpacing = 20,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			WidthRequest = 300
		};

		var billToCaption = new Label { Text = "Bill to Parent :" };
		billToCaption.SetValue(VisualElement.StyleProperty, GetStaticResource("TitleLabelStyle"));
		Grid.SetRow(billToCaption, 0);
		Grid.SetColumn(billToCaption, 0);
		detailsGrid.Children.Add(billToCaption);

		var familyIdCaption = new Label { Text = "Family Id :" };
		Grid.SetRow(familyIdCaption, 1);
		Grid.SetColumn(familyIdCaption, 0);
		familyIdCaption.SetValue(VisualElement.StyleProperty, GetStaticResource("TitleLabelStyle"));
		detailsGrid.Children.Add(familyIdCaption);

		var parentNameLabel = new Label();
		parentNameLabel.SetBinding(Label.TextProperty, new Binding("ParentName"));
		Grid.SetRow(parentNameLabel, 0);
		Grid.SetColumn(parentNameLabel, 1);
		detailsGrid.Children.Add(parentNameLabel);

		var familyIdLabel = new Label();
		familyIdLabel.SetBinding(Label.TextProperty, new Binding("SelectedPaymentHistory.FamilyId"));
		Grid.SetRow(familyIdLabel, 1);
		Grid.SetColumn(familyIdLabel, 1);
		detailsGrid.Children.Add(familyIdLabel);

		var receiptDateCaption = new Label { Text = "Receipt Date :" };
		Grid.SetColumn(receiptDateCaption, 0);
		Grid.SetRow(receiptDateCaption, 2);
		receiptDateCaption.SetValue(VisualElement.StyleProperty, GetStaticResource("TitleLabelStyle"));
		detailsGrid.Children.Add(receiptDateCaption);

		var receiptDateLabel = new Label();
		receiptDateLabel.SetBinding(Label.TextProperty, new Binding("SelectedPaymentHistory.TaxReceiptTransactionDate"));
		Grid.SetColumn(receiptDateLabel, 1);
		Grid.SetRow(receiptDateLabel, 2);
		detailsGrid.Children.Add(receiptDateLabel);

		detailsLayout.Children.Add(detailsGrid);
		detailsFrame.Content = detailsLayout;
		receiptLayout.Children.Add(detailsFrame);

		// Online reference
		var referenceFrame = new Frame
		{
			BackgroundColor = Color.LightGray,
			BorderColor = Color.LightGray,
			Padding = new Thickness(10),
			Margin = new Thickness(10, 0, 10, 0),
			VerticalOptions = LayoutOptions.Start,
			HasShadow = false
		};
		var referenceLabel = new Label();
		referenceLabel.SetBinding(Label.TextProperty, new Binding("SelectedPaymentHistory.OrderId", stringFormat: "Your online reference is : {0}"));
		referenceLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
		referenceLabel.VerticalTextAlignment = TextAlignment.Center;
		referenceLabel.FontSize = 16;
		referenceLabel.FontAttributes = FontAttributes.Bold;
		referenceFrame.Content = referenceLabel;
		receiptLayout.Children.Add(referenceFrame);

		// Invoice lists
		var invoiceFrame = new Frame
		{
			Padding = new Thickness(0),
			BorderColor = Color.LightGray,
			HasShadow = false,
			Margin = new Thickness(10)
		};
		var invoiceLayout = new StackLayout { Spacing = 0 };

		var subDetailList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate);
		subDetailList.SetBinding(ListView.ItemsSourceProperty, new Binding("SelectedPaymentHistory.BindableInvoiceSubDetailList", BindingMode.TwoWay));
		subDetailList.HasUnevenRows = true;
		subDetailList.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
		subDetailList.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		subDetailList.VerticalOptions = LayoutOptions.StartAndExpand;
		subDetailList.SeparatorVisibility = SeparatorVisibility.Default;
		subDetailList.Header = "paymentDetails";
		subDetailList.HorizontalOptions = LayoutOptions.CenterAndExpand;
		subDetailList.SetBinding(VisualElement.HeightRequestProperty, new Binding("SelectedPaymentHistory.ListViewHeight"));
		subDetailList.RowHeight = 60;
		subDetailList.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedPaymentHistory.AdmissionAndReRegistrationListVisibility"));
		subDetailList.HeaderTemplate = new DataTemplate(new ReceiptHeaderTemplateLoader().LoadDataTemplate);
		subDetailList.ItemTemplate = new DataTemplate(CreateCostCategoryCell);
		invoiceLayout.Children.Add(subDetailList);

		var paymentInvoiceList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
		{
			HasUnevenRows = true,
			VerticalScrollBarVisibility = ScrollBarVisibility.Never
		};
		paymentInvoiceList.SetBinding(ListView.ItemsSourceProperty, new Binding("SelectedPaymentHistory.PaymentInvoiceList", BindingMode.TwoWay));
		paymentInvoiceList.SeparatorVisibility = SeparatorVisibility.None;
		paymentInvoiceList.VerticalOptions = LayoutOptions.StartAndExpand;
		paymentInvoiceList.Margin = new Thickness(10, 10, 10, 0);
		paymentInvoiceList.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
		paymentInvoiceList.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedPaymentHistory.OtherListVisibility"));
		paymentInvoiceList.SetBinding(VisualElement.HeightRequestProperty, new Binding("SelectedPaymentHistory.ListViewHeight"));
		paymentInvoiceList.ItemTemplate = new DataTemplate(CreateTaxReceiptCell);
		invoiceLayout.Children.Add(paymentInvoiceList);

		invoiceFrame.Content = invoiceLayout;
		receiptLayout.Children.Add(invoiceFrame);

		// Totals
		FormattedString CreateAmountText(string caption, string amountPath)
		{
			var text = new FormattedString();
			text.Spans.Add(new Span { Text = caption, FontAttributes = FontAttributes.Bold, FontFamily = "" });
			var currencySpan = new Span();
			currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
			currencySpan.FontAttributes = FontAttributes.Bold;
			currencySpan.FontFamily = "";
			text.Spans.Add(currencySpan);
			text.Spans.Add(new Span { Text = " " });
			var amountSpan = new Span();
			amountSpan.SetBinding(Span.TextProperty, new Binding(amountPath));
			amountSpan.FontAttributes = FontAttributes.Bold;
			amountSpan.FontFamily = "";
			text.Spans.Add(amountSpan);
			return text;
		}

		Label CreateAmountLabel(string caption, string amountPath, string visibilityPath, TextAlignment alignment)
		{
			var label = new Label
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HorizontalTextAlignment = alignment
			};
			label.SetValue(VisualElement.StyleProperty, GetStaticResource("TitleLabelStyle"));
			label.Margin = new Thickness(0, 0, 0, 0);
			label.VerticalOptions = LayoutOptions.StartAndExpand;
			label.VerticalTextAlignment = TextAlignment.Start;
			if (visibilityPath != null)
				label.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
			label.FormattedText = CreateAmountText(caption, amountPath);
			return label;
		}

		var totalAmountLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10, 0, 10, 0) };
		totalAmountLayout.Children.Add(CreateAmountLabel("Total Amount : ", "SelectedPaymentHistory.ListAmount", "IsTotalAmountShow", TextAlignment.Start));
		receiptLayout.Children.Add(totalAmountLayout);

		var advanceFeeLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10, 10, 10, 0) };
		advanceFeeLayout.Children.Add(CreateAmountLabel("Advance Fee : ", "SelectedPaymentHistory.AdvanceFee", "IsAdvFeeShow", TextAlignment.Start));
		receiptLayout.Children.Add(advanceFeeLayout);

		var vatLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10, 10, 10, 0) };
		vatLayout.Children.Add(CreateAmountLabel("Vat : ", "SelectedPaymentHistory.TotalVAT", "IsVATShow", TextAlignment.Start));
		receiptLayout.Children.Add(vatLayout);

		var grandTotalLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10, 10, 10, 0) };
		grandTotalLayout.Children.Add(CreateAmountLabel("Grand Total : ", "SelectedPaymentHistory.Amount", null, TextAlignment.End));
		receiptLayout.Children.Add(grandTotalLayout);

		// Amount in words
		var amountInWordsLabel = new Label { Margin = new Thickness(10) };
		var amountInWordsText = new FormattedString();
		var amountInWordsCaption = new Span { Text = "Amount in words : " };
		amountInWordsCaption.SetValue(Span.StyleProperty, GetStaticResource("TitleLabelStyle"));
		amountInWordsCaption.FontAttributes = FontAttributes.Bold;
		amountInWordsCaption.FontFamily = "";
		amountInWordsText.Spans.Add(amountInWordsCaption);
		var amountInWordsSpan = new Span();
		amountInWordsSpan.SetBinding(Span.TextProperty, new Binding("SelectedPaymentHistory.AmountInWords"));
		amountInWordsSpan.FontAttributes = FontAttributes.Bold;
		amountInWordsSpan.FontFamily = "";
		amountInWordsText.Spans.Add(amountInWordsSpan);
		amountInWordsLabel.FormattedText = amountInWordsText;
		receiptLayout.Children.Add(amountInWordsLabel);

		// Receipt message
		var receiptMessageView = new CustomWebView
		{
			Margin = new Thickness(10, 0, 10, 5),
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		receiptMessageView.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedPaymentHistory.PaymentSettings.PrintReceiptMessage", converter: visiblityConverter));
		receiptMessageView.SetBinding(CustomWebView.HtmlContentProperty, new Binding("SelectedPaymentHistory.PaymentSettings.PrintReceiptMessage"));
		receiptLayout.Children.Add(receiptMessageView);

		root.Children.Add(receiptLayout);
		screenShot.Content = root;
		pageGrid.Children.Add(screenShot);

		// Back button
		var backButton = new Button { Text = "Go Back To MainPage" };
		backButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
		Grid.SetRow(backButton, 3);
		Grid.SetColumn(backButton, 0);
		backButton.HorizontalOptions = LayoutOptions.StartAndExpand;
		backButton.TextColor = Color.White;
		backButton.CornerRadius = 10;
		backButton.Margin = new Thickness(10);
		backButton.HeightRequest = 40;
		backButton.Padding = new Thickness(10);
		backButton.SetBinding(Button.CommandProperty, new Binding("BackClickCommand"));
		backButton.SetBinding(Button.CommandParameterProperty, new Binding("IsPopUpPage"));
		backButton.IsVisible = true;
		pageGrid.Children.Add(backButton);

		Content = pageGrid;
	}

	private static object GetStaticResource(string key)
	{
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
			return value;
		return null;
	}
}
