/*
 * Builds the page's view tree in code: a four-row grid of header, student selector,
 * Payments/History content and footer, with visibility, lists and totals bound to the binding
 * context.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.ChequeReplacement;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement;

public partial class ChequeReplacementPage : ContentPageBase<ChequeReplacementForm>
{
    private ChequeReplacementPage chequeReplacementPage;
    private ListView beamPendingListView;
    private ListView beamBouncedListView;
    private ListView beamHistoryListview;

    public ChequeReplacementPage()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        object StaticResource(string key) => Application.Current.Resources[key];

        var nameScope = (NameScope)(NameScope.GetNameScope(this) ?? new NameScope());
        NameScope.SetNameScope(this, nameScope);

        var pendingListView = new ListView();
        var bouncedListView = new ListView();
        var historyListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate);

        ((INameScope)nameScope).RegisterName("chequeReplacementPage", this);
        if (this.StyleId == null) this.StyleId = "chequeReplacementPage";
        ((INameScope)nameScope).RegisterName("beamPendingListView", pendingListView);
        if (pendingListView.StyleId == null) pendingListView.StyleId = "beamPendingListView";
        ((INameScope)nameScope).RegisterName("beamBouncedListView", bouncedListView);
        if (bouncedListView.StyleId == null) bouncedListView.StyleId = "beamBouncedListView";
        ((INameScope)nameScope).RegisterName("beamHistoryListview", historyListView);
        if (historyListView.StyleId == null) historyListView.StyleId = "beamHistoryListview";

        chequeReplacementPage = this;
        beamPendingListView = pendingListView;
        beamBouncedListView = bouncedListView;
        beamHistoryListview = historyListView;

        this.SetValue(NavigationPage.HasNavigationBarProperty, false);
        this.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

        var mainGrid = new Grid
        {
            Resources = new ResourceDictionary(),
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
            Margin = new Thickness(0d)
        };
        mainGrid.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BorderColor"));

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var headerView = new ContentView { VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.White };
        headerView.SetValue(TemplatedView.ControlTemplateProperty, StaticResource("BeamHeader"));
        Grid.SetRow(headerView, 0);
        Grid.SetColumn(headerView, 0);
        mainGrid.Children.Add(headerView);

        var studentSelectionView = new ContentView { Margin = new Thickness(0d) };
        studentSelectionView.SetValue(TemplatedView.ControlTemplateProperty, StaticResource("BeamStudentSelection"));
        studentSelectionView.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BorderColor"));
        Grid.SetRow(studentSelectionView, 1);
        Grid.SetColumn(studentSelectionView, 0);
        mainGrid.Children.Add(studentSelectionView);

        var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetRow(contentLayout, 2);
        Grid.SetColumn(contentLayout, 0);

        var tabLayout = new StackLayout { Margin = new Thickness(5d, 0d, 5d, 0d) };
        var tabGrid = new Grid
        {
            Margin = new Thickness(0d),
            ColumnSpacing = 0d,
            RowDefinitions = { new RowDefinition { Height = new GridLength(50d) } },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star }
            }
        };

        var paymentsTab = new StackLayout { Spacing = 0d };
        Grid.SetColumn(paymentsTab, 0);
        var paymentsButton = new Button
        {
            Text = "Payments",
            FontSize = 16d,
            BackgroundColor = Color.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 0,
            Margin = new Thickness(0d, 10d, 0d, 0d),
            HeightRequest = 40d,
            Padding = new Thickness(0d)
        };
        paymentsButton.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        paymentsButton.SetBinding(Button.CommandProperty, "PaymentsCommand");
        paymentsButton.SetBinding(VisualElement.OpacityProperty, "PaymentButtonOpacity");
        paymentsTab.Children.Add(paymentsButton);
        tabGrid.Children.Add(paymentsTab);

        var historyTab = new StackLayout { Spacing = 0d };
        Grid.SetColumn(historyTab, 1);
        var historyButton = new Button
        {
            Text = "History",
            FontSize = 16d,
            BackgroundColor = Color.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 0,
            Margin = new Thickness(0d, 10d, 0d, 0d),
            HeightRequest = 40d,
            Padding = new Thickness(0d)
        };
        historyButton.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        historyButton.SetBinding(Button.CommandProperty, "HistoryCommand");
        historyButton.SetBinding(VisualElement.OpacityProperty, "HistoryButtonOpacity");
        historyTab.Children.Add(historyButton);
        tabGrid.Children.Add(historyTab);

        tabLayout.Children.Add(tabGrid);
        contentLayout.Children.Add(tabLayout);

        var noInvoiceLayout = new StackLayout { Padding = new Thickness(10d, 10d, 10d, 0d) };
        noInvoiceLayout.SetBinding(VisualElement.IsVisibleProperty, "NoInvoiceFoundVisibility");
        var noInvoiceFrame = new Frame
        {
            Padding = new Thickness(5d, 5d, 5d, 5d),
            CornerRadius = 5f,
            HasShadow = false,
            IsClippedToBounds = true
        };
        noInvoiceFrame.SetValue(Frame.BorderColorProperty, StaticResource("BorderColor"));
        noInvoiceFrame.BackgroundColor = Color.White;
        var noInvoiceLabel = new Label();
        noInvoiceLabel.SetBinding(Label.TextProperty, "NoDataFound");
        noInvoiceLabel.SetValue(VisualElement.StyleProperty, StaticResource("DescriptionLabelStyle"));
        noInvoiceLabel.VerticalTextAlignment = TextAlignment.Center;
        noInvoiceLabel.HorizontalTextAlignment = TextAlignment.Start;
        noInvoiceFrame.Content = noInvoiceLabel;
        noInvoiceLayout.Children.Add(noInvoiceFrame);
        contentLayout.Children.Add(noInvoiceLayout);

        var paymentLayout = new StackLayout { Padding = new Thickness(10d, 0d, 10d, 10d) };
        paymentLayout.SetBinding(VisualElement.IsVisibleProperty, "IsPayment");
        paymentLayout.VerticalOptions = LayoutOptions.FillAndExpand;

        var pendingPdcLabel = new Label
        {
            Text = "Pending PDC",
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
        };
        pendingPdcLabel.SetValue(VisualElement.StyleProperty, StaticResource("TitleLabelStyle"));
        pendingPdcLabel.SetBinding(VisualElement.IsVisibleProperty, "PendingPdcLabel");
        pendingPdcLabel.Margin = new Thickness(0d, 5d, 0d, 5d);
        paymentLayout.Children.Add(pendingPdcLabel);

        pendingListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BindablePendingPdcList", BindingMode.TwoWay));
        pendingListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedPendingPdcList", BindingMode.TwoWay));
        pendingListView.HasUnevenRows = true;
        pendingListView.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
        pendingListView.VerticalOptions = LayoutOptions.FillAndExpand;
        pendingListView.SetValue(VisualElement.BackgroundColorProperty, StaticResource("ListViewBackgroundColor"));
        pendingListView.SeparatorVisibility = SeparatorVisibility.None;
        pendingListView.SelectionMode = ListViewSelectionMode.None;
        pendingListView.Margin = new Thickness(0d, 0d, 0d, 0d);
        var pendingTemplate = new DataTemplate();
        ((Xamarin.Forms.Internals.IDataTemplate)pendingTemplate).LoadTemplate = CreatePendingChequeCell;
        pendingListView.ItemTemplate = pendingTemplate;
        paymentLayout.Children.Add(pendingListView);

        var bouncedPdcLabel = new Label
        {
            Text = "Dishonoured PDC",
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
        };
        bouncedPdcLabel.SetValue(VisualElement.StyleProperty, StaticResource("TitleLabelStyle"));
        bouncedPdcLabel.SetBinding(VisualElement.IsVisibleProperty, "BouncedPdcVisible");
        bouncedPdcLabel.Margin = new Thickness(0d, 5d, 0d, 5d);
        paymentLayout.Children.Add(bouncedPdcLabel);

        bouncedListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BindableBouncePdcList", BindingMode.TwoWay));
        bouncedListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedBouncedPdcList", BindingMode.TwoWay));
        bouncedListView.HasUnevenRows = true;
        bouncedListView.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
        bouncedListView.SetValue(VisualElement.BackgroundColorProperty, StaticResource("ListViewBackgroundColor"));
        bouncedListView.SetBinding(VisualElement.IsVisibleProperty, "BouncedPdcVisible");
        bouncedListView.VerticalOptions = LayoutOptions.FillAndExpand;
        bouncedListView.SeparatorVisibility = SeparatorVisibility.None;
        bouncedListView.SelectionMode = ListViewSelectionMode.None;
        bouncedListView.Margin = new Thickness(0d, 0d, 0d, 0d);
        var bouncedTemplate = new DataTemplate();
        var bouncedTemplateLoader = new BouncedPdcTemplateLoader { _scope0 = nameScope, _scope6 = nameScope, _scope35 = nameScope, _scope110 = nameScope, _scope148 = nameScope, _scope166 = nameScope, parentValues = new object[] { bouncedTemplate, bouncedListView, paymentLayout, contentLayout, mainGrid, this } };
        ((Xamarin.Forms.Internals.IDataTemplate)bouncedTemplate).LoadTemplate = bouncedTemplateLoader.LoadDataTemplate;
        bouncedListView.ItemTemplate = bouncedTemplate;
        paymentLayout.Children.Add(bouncedListView);
        contentLayout.Children.Add(paymentLayout);

        var payNowLayout = new StackLayout();
        payNowLayout.SetBinding(VisualElement.IsVisibleProperty, "IsPayNowVisible");
        var payNowFrame = new Frame
        {
            CornerRadius = 5f,
            HasShadow = false,
            Margin = new Thickness(10d, 0d, 10d, 0d)
        };
        payNowFrame.SetValue(Frame.BorderColorProperty, StaticResource("BorderColor"));
        payNowFrame.Padding = new Thickness(0d);
        payNowFrame.IsClippedToBounds = true;

        var amountLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(10d, 5d, 10d, 5d)
        };

        var totalAmountLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, Spacing = 0d };
        var totalAmountText = new FormattedString();
        var totalAmountCaption = new Span { Text = "Total Amount :" };
        totalAmountCaption.SetValue(Span.StyleProperty, StaticResource("DescriptionLabelStyle"));
        totalAmountText.Spans.Add(totalAmountCaption);
        totalAmountText.Spans.Add(new Span { Text = " " });
        var totalAmountValue = new Span();
        totalAmountValue.SetBinding(Span.TextProperty, "PayAmount");
        totalAmountValue.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        totalAmountText.Spans.Add(totalAmountValue);
        totalAmountText.Spans.Add(new Span { Text = " " });
        var totalAmountCurrency = new Span();
        totalAmountCurrency.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
        totalAmountCurrency.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        totalAmountText.Spans.Add(totalAmountCurrency);
        var totalAmountLabel = new Label { FormattedText = totalAmountText };
        totalAmountLayout.Children.Add(totalAmountLabel);
        amountLayout.Children.Add(totalAmountLayout);

        var extraAmountLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, Spacing = 0d };
        var extraAmountLabel = new Label();
        extraAmountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountEnabled", source: this));
        var extraAmountText = new FormattedString();
        var extraAmountCaption = new Span { Text = "Extra Amount :" };
        extraAmountCaption.SetValue(Span.StyleProperty, StaticResource("DescriptionLabelStyle"));
        extraAmountText.Spans.Add(extraAmountCaption);
        extraAmountText.Spans.Add(new Span { Text = " " });
        var extraAmountValue = new Span();
        extraAmountValue.SetBinding(Span.TextProperty, "PayExtraCharge");
        extraAmountValue.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        extraAmountText.Spans.Add(extraAmountValue);
        extraAmountText.Spans.Add(new Span { Text = " " });
        var extraAmountCurrency = new Span();
        extraAmountCurrency.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
        extraAmountCurrency.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        extraAmountText.Spans.Add(extraAmountCurrency);
        extraAmountLabel.FormattedText = extraAmountText;
        extraAmountLayout.Children.Add(extraAmountLabel);
        amountLayout.Children.Add(extraAmountLayout);

        var vatLabel = new Label { HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.Start };
        vatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsExtraAmountVatEnabled", source: this));
        var vatText = new FormattedString();
        var vatCaption = new Span { Text = "VAT :" };
        vatCaption.SetValue(Span.StyleProperty, StaticResource("DescriptionLabelStyle"));
        vatText.Spans.Add(vatCaption);
        vatText.Spans.Add(new Span { Text = " " });
        var vatValue = new Span();
        vatValue.SetBinding(Span.TextProperty, "PayVAT");
        vatValue.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        vatText.Spans.Add(vatValue);
        vatText.Spans.Add(new Span { Text = " " });
        var vatCurrency = new Span();
        vatCurrency.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
        vatCurrency.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        vatText.Spans.Add(vatCurrency);
        vatLabel.FormattedText = vatText;
        amountLayout.Children.Add(vatLabel);

        var grandTotalLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand, HorizontalTextAlignment = TextAlignment.Start };
        var grandTotalText = new FormattedString();
        var grandTotalValue = new Span();
        grandTotalValue.SetBinding(Span.TextProperty, new Binding("BindingContext.GrandTotal", source: this));
        grandTotalValue.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        grandTotalText.Spans.Add(grandTotalValue);
        grandTotalText.Spans.Add(new Span { Text = " " });
        var grandTotalCurrency = new Span();
        grandTotalCurrency.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
        grandTotalCurrency.SetValue(Span.StyleProperty, StaticResource("TitleLabelStyle"));
        grandTotalText.Spans.Add(grandTotalCurrency);
        grandTotalLabel.FormattedText = grandTotalText;
        amountLayout.Children.Add(grandTotalLabel);

        var payingNowLabel = new Label
        {
            Text = "Amount that you are paying now",
            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
        };
        payingNowLabel.SetValue(VisualElement.StyleProperty, StaticResource("DescriptionLabelStyle"));
        payingNowLabel.HorizontalOptions = LayoutOptions.End;
        amountLayout.Children.Add(payingNowLabel);

        payNowFrame.Content = amountLayout;
        payNowLayout.Children.Add(payNowFrame);

        var payNowButtonLayout = new StackLayout { Spacing = 0d, Margin = new Thickness(10d, 5d, 10d, 5d) };
        var payNowButton = new Button { Text = "Pay Now" };
        payNowButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payNowButton.HorizontalOptions = LayoutOptions.EndAndExpand;
        payNowButton.TextColor = Color.White;
        payNowButton.CornerRadius = 5;
        payNowButton.Margin = new Thickness(0d);
        payNowButton.HeightRequest = 40d;
        payNowButton.Padding = new Thickness(10d);
        payNowButton.SetBinding(Button.CommandProperty, "PayNowCommand");
        payNowButtonLayout.Children.Add(payNowButton);
        payNowLayout.Children.Add(payNowButtonLayout);
        contentLayout.Children.Add(payNowLayout);

        var historyLayout = new StackLayout();
        historyLayout.SetBinding(VisualElement.IsVisibleProperty, "IsHistory");
        historyLayout.VerticalOptions = LayoutOptions.FillAndExpand;

        var noHistoryLayout = new StackLayout { Padding = new Thickness(10d, 10d, 10d, 0d) };
        noHistoryLayout.SetBinding(VisualElement.IsVisibleProperty, "NoHistoryFoundVisibility");
        var noHistoryFrame = new Frame
        {
            Padding = new Thickness(5d, 5d, 5d, 5d),
            CornerRadius = 5f,
            HasShadow = false,
            IsClippedToBounds = true
        };
        noHistoryFrame.SetValue(Frame.BorderColorProperty, StaticResource("BorderColor"));
        noHistoryFrame.BackgroundColor = Color.White;
        var noHistoryLabel = new Label();
        noHistoryLabel.SetBinding(Label.TextProperty, "NoDataFound");
        noHistoryLabel.SetValue(VisualElement.StyleProperty, StaticResource("DescriptionLabelStyle"));
        noHistoryLabel.VerticalTextAlignment = TextAlignment.Center;
        noHistoryLabel.HorizontalTextAlignment = TextAlignment.Start;
        noHistoryFrame.Content = noHistoryLabel;
        noHistoryLayout.Children.Add(noHistoryFrame);
        historyLayout.Children.Add(noHistoryLayout);

        historyListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("PdcHistoryList", BindingMode.TwoWay));
        historyListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedPdcHistoryList", BindingMode.TwoWay));
        historyListView.HasUnevenRows = true;
        historyListView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        historyListView.SetValue(VisualElement.BackgroundColorProperty, StaticResource("ListViewBackgroundColor"));
        historyListView.VerticalOptions = LayoutOptions.FillAndExpand;
        historyListView.SeparatorVisibility = SeparatorVisibility.None;
        historyListView.SelectionMode = ListViewSelectionMode.None;
        historyListView.Margin = new Thickness(0d, 10d, 0d, 0d);
        var historyTemplate = new DataTemplate();
        var historyTemplateLoader = new PdcHistoryTemplateLoader { _scope0 = nameScope, _scope6 = nameScope, _scope35 = nameScope, _scope304 = nameScope, _scope327 = nameScope, _scope345 = nameScope, parentValues = new object[] { historyTemplate, historyListView, historyLayout, contentLayout, mainGrid, this } };
        ((Xamarin.Forms.Internals.IDataTemplate)historyTemplate).LoadTemplate = historyTemplateLoader.LoadDataTemplate;
        historyListView.ItemTemplate = historyTemplate;
        historyLayout.Children.Add(historyListView);
        contentLayout.Children.Add(historyLayout);

        mainGrid.Children.Add(contentLayout);

        var footerLayout = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, Margin = new Thickness(0d, 0d, 0d, 0d) };
        Grid.SetRow(footerLayout, 3);
        Grid.SetColumn(footerLayout, 0);
        var footerView = new ContentView();
        footerView.SetValue(TemplatedView.ControlTemplateProperty, StaticResource("BeamFooterMenuTemplate"));
        footerView.VerticalOptions = LayoutOptions.EndAndExpand;
        footerView.HorizontalOptions = LayoutOptions.FillAndExpand;
        footerLayout.Children.Add(footerView);
        mainGrid.Children.Add(footerLayout);

        this.Content = mainGrid;
    }
}
