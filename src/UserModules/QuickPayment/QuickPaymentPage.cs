/*
 * Builds the page in code as a three-row grid: header templates, bound reason and amount entries
 * with two command buttons, a history list shown by IsHistoryShow, and a footer.
 */
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace pelriTia.MobileApp.Views.UserModules.QuickPayment;

public partial class QuickPaymentPage
{
    /// <summary>
    /// Registers both named elements in the name scope, then assigns the matching fields just
    /// before setting the page content.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("quickpayment")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("beamHistoryListview")]
    private void InitializeComponent() {
        var appResources = Application.Current.Resources;

        INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("quickpayment", this);
        if (this.StyleId == null) {
            this.StyleId = "quickpayment";
        }

        var boldLabelStyle = new Style(typeof(Label))
        {
            BasedOn = (Style)appResources["TitleLabelStyle"],
        };
        boldLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });

        this.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
        NavigationPage.SetHasNavigationBar(this, false);

        var rootGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
        };

        var mainGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Resources = new ResourceDictionary { { "OnlinePaymentBoldLabels", boldLabelStyle } },
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto },
            },
        };
        mainGrid.SetValue(VisualElement.BackgroundColorProperty, appResources["BorderColor"]);

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var headerStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0d,
        };
        Grid.SetRow(headerStack, 0);
        headerStack.Children.Add(new ContentView
        {
            ControlTemplate = (ControlTemplate)appResources["BeamHeader"],
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Color.White,
        });
        headerStack.Children.Add(new ContentView
        {
            ControlTemplate = (ControlTemplate)appResources["BeamStudentSelection"],
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Color.White,
        });
        mainGrid.Children.Add(headerStack);

        var contentStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0d,
        };
        Grid.SetRow(contentStack, 1);

        var paymentFrame = new Frame
        {
            CornerRadius = 0f,
            Margin = new Thickness(10d, 10d, 10d, 0d),
            Padding = new Thickness(20d, 10d, 20d, 10d),
            BorderColor = Color.Transparent,
        };
        var paymentStack = new StackLayout();

        var inputGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 8d,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
            },
        };

        var reasonLabel = new Label
        {
            Text = "Reason for Payment",
            Style = (Style)appResources["TitleLabelStyle"],
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
            FontAttributes = FontAttributes.Bold,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
        };
        Grid.SetRow(reasonLabel, 0);
        inputGrid.Children.Add(reasonLabel);

        var reasonEntry = new Entry
        {
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry)),
            HeightRequest = 45d,
            Margin = new Thickness(0d, 0d, 0d, 0d),
            Placeholder = "Enter Reason",
            Keyboard = Keyboard.Text,
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
        };
        reasonEntry.SetBinding(Entry.TextProperty, "ReasonForPayment");

        var reasonFrame = new Frame
        {
            HasShadow = false,
            BorderColor = Color.LightGray,
            Margin = new Thickness(0d, 0d, 0d, 0d),
            Padding = new Thickness(10d, 0d, 0d, 0d),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Content = reasonEntry,
        };
        Grid.SetRow(reasonFrame, 1);
        inputGrid.Children.Add(reasonFrame);

        var amountLabel = new Label
        {
            Text = "Amount",
            Style = (Style)appResources["TitleLabelStyle"],
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
            FontAttributes = FontAttributes.Bold,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
        };
        Grid.SetRow(amountLabel, 2);
        inputGrid.Children.Add(amountLabel);

        var amountEntry = new Entry
        {
            HeightRequest = 45d,
            Keyboard = Keyboard.Numeric,
            MaxLength = 6,
            Placeholder = "Enter Amount",
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry)),
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
        };
        amountEntry.SetBinding(Entry.TextProperty, "Amount");

        var amountFrame = new Frame
        {
            HasShadow = false,
            BorderColor = Color.LightGray,
            Margin = new Thickness(0d, 0d, 0d, 0d),
            Padding = new Thickness(10d, 0d, 0d, 0d),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Content = amountEntry,
        };
        Grid.SetRow(amountFrame, 3);
        inputGrid.Children.Add(amountFrame);

        paymentStack.Children.Add(inputGrid);

        var buttonGrid = new Grid
        {
            Margin = new Thickness(0d, 0d, 0d, 0d),
            ColumnSpacing = 10d,
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(50d) },
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
            },
        };

        var historyButtonStack = new StackLayout { Spacing = 0d };
        Grid.SetColumn(historyButtonStack, 0);
        var historyButton = new Button
        {
            Text = "Payment History",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            TextColor = Color.White,
            CornerRadius = 5,
            FontAttributes = FontAttributes.Bold,
            FontSize = 16d,
            Margin = new Thickness(0d, 10d, 0d, 0d),
            HeightRequest = 40d,
            Padding = new Thickness(0d),
        };
        historyButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        historyButton.SetBinding(Button.CommandProperty, "ShowHistoryCommand");
        historyButtonStack.Children.Add(historyButton);
        buttonGrid.Children.Add(historyButtonStack);

        var payButtonStack = new StackLayout { Spacing = 0d };
        Grid.SetColumn(payButtonStack, 1);
        var payButton = new Button
        {
            Text = "Pay Now",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            TextColor = Color.White,
            CornerRadius = 5,
            FontAttributes = FontAttributes.Bold,
            FontSize = 16d,
            Margin = new Thickness(0d, 10d, 0d, 0d),
            HeightRequest = 40d,
            Padding = new Thickness(0d),
        };
        payButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        payButton.SetBinding(Button.CommandProperty, "PayNowCommand");
        payButtonStack.Children.Add(payButton);
        buttonGrid.Children.Add(payButtonStack);

        paymentStack.Children.Add(buttonGrid);
        paymentFrame.Content = paymentStack;
        contentStack.Children.Add(paymentFrame);

        var historyStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        historyStack.SetBinding(VisualElement.IsVisibleProperty, "IsHistoryShow");

        var historyListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            HasUnevenRows = true,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            SeparatorVisibility = SeparatorVisibility.None,
            SelectionMode = ListViewSelectionMode.None,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0d, 10d, 0d, 0d),
        };
        nameScope.RegisterName("beamHistoryListview", historyListView);
        if (historyListView.StyleId == null) {
            historyListView.StyleId = "beamHistoryListview";
        }
        historyListView.SetBinding(ListView.ItemsSourceProperty, new Binding("PaymentHistoryList", BindingMode.TwoWay));
        historyListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedPaymentHistory", BindingMode.TwoWay));
        historyListView.SetValue(VisualElement.BackgroundColorProperty, appResources["ListViewBackgroundColor"]);

        var historyItemTemplate = new DataTemplate();
        var historyItemTemplateLoader = new PaymentHistoryTemplate(this);
        ((Xamarin.Forms.Internals.IDataTemplate)historyItemTemplate).LoadTemplate = historyItemTemplateLoader.LoadDataTemplate;
        historyListView.ItemTemplate = historyItemTemplate;

        historyStack.Children.Add(historyListView);
        contentStack.Children.Add(historyStack);
        mainGrid.Children.Add(contentStack);

        var footerStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HeightRequest = 65d,
        };
        Grid.SetRow(footerStack, 2);
        footerStack.Children.Add(new ContentView
        {
            ControlTemplate = (ControlTemplate)appResources["BeamFooterMenuTemplate"],
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
        });
        mainGrid.Children.Add(footerStack);

        rootGrid.Children.Add(mainGrid);

        this.quickpayment = this;
        this.beamHistoryListview = historyListView;
        this.Content = rootGrid;
    }
}
