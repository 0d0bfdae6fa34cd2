/*
 * Builds the financial status page in code. A three-row grid holds a themed header, a two-tab view
 * for the current statement and the statement history, and a footer, all inside a root grid. Each
 * tab pairs a balance line, a column header, a flag-driven no-data panel and a templated list.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using iOSPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace pelriTia.MobileApp.Views
{
    public partial class FinancialStatusPage : ContentPageBase<FinancialStatusForm>
    {
        /// <summary>
        /// Throws InvalidCastException when the key holds another type, and a missing key throws
        /// KeyNotFoundException from the application resource dictionary.
        /// </summary>
        private static T GetStaticResource<T>(string key)
        {
            // Value types such as Color are unboxed here, so the stored value must be exactly of
            // type T.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the page in code; each template loader's parentValues slot 6 stays null until
        /// rootGrid exists at the end.
        /// </summary>
        private void InitializeComponent()
        {
            financialStatusPage = this;

            var mainGrid = new Grid
            {
                Resources = new ResourceDictionary
                {
                    { "SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter() },
                    { "VisiblityConverter", new VisiblityConverter() }
                }
            };

            Title = "Safe Area";
            SetValue(iOSPage.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            mainGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            mainGrid.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,*,Auto");
            mainGrid.BackgroundColor = GetStaticResource<Color>("BorderColor");

            var sideMenuSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            sideMenuSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            mainGrid.GestureRecognizers.Add(sideMenuSwipe);

            var header = new ContentView
            {
                ControlTemplate = GetStaticResource<ControlTemplate>("BeamHeader"),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White
            };
            Grid.SetRow(header, 0);
            mainGrid.Children.Add(header);

            var tabView = new TabViewControl
            {
                HeaderBackgroundColor = Color.White,
                IsClippedToBounds = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(tabView, 1);
            tabView.SetBinding(TabViewControl.HeaderTabTextColorProperty, new Binding("Settings.ThemeColor", converter: GetStaticResource<IValueConverter>("ColorCodeConverter"), source: AppSettings.Current));
            tabView.SetBinding(TabViewControl.HeaderSelectionUnderlineColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));

            // Financial statement tab
            var statementTab = new TabItem { HeaderText = "Financial Statement" };
            var statementContent = new StackLayout();

            var statementBalanceLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 15, 0)
            };
            var statementBalanceLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            var statementBalanceText = new FormattedString();
            statementBalanceText.Spans.Add(new Span { Text = "Your Current Balance: ", Style = GetStaticResource<Style>("TitleLabelStyle") });
            var statementAmountSpan = new Span { Style = GetStaticResource<Style>("DescriptionLabelStyle") };
            statementAmountSpan.SetBinding(Span.TextProperty, new Binding("FinancialStatementData.BalanceAmount"));
            statementBalanceText.Spans.Add(statementAmountSpan);
            var statementCurrencySpan = new Span { Style = GetStaticResource<Style>("DescriptionLabelStyle") };
            statementCurrencySpan.SetBinding(Span.TextProperty, new Binding("FinancialStatementData.CurrencyData.CurrencyCode", stringFormat: " {0}"));
            statementBalanceText.Spans.Add(statementCurrencySpan);
            statementBalanceLabel.FormattedText = statementBalanceText;
            statementBalanceLayout.Children.Add(statementBalanceLabel);
            statementContent.Children.Add(statementBalanceLayout);

            var statementHeaderLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };
            var statementHeaderFrame = new Frame
            {
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(10),
                BorderColor = GetStaticResource<Color>("BorderColor"),
                IsClippedToBounds = true,
                BackgroundColor = Color.White
            };
            var statementHeaderGrid = new Grid();
            statementHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            statementHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            statementHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            statementHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            var descriptionLabel = new Label { Style = GetStaticResource<Style>("TitleLabelStyle"), Text = "Description" };
            Grid.SetRow(descriptionLabel, 0);
            Grid.SetColumn(descriptionLabel, 0);
            statementHeaderGrid.Children.Add(descriptionLabel);
            var creditLabel = new Label { Style = GetStaticResource<Style>("TitleLabelStyle"), Text = "Credit", HorizontalOptions = LayoutOptions.EndAndExpand };
            Grid.SetRow(creditLabel, 0);
            Grid.SetColumn(creditLabel, 1);
            statementHeaderGrid.Children.Add(creditLabel);
            var debitLabel = new Label { Style = GetStaticResource<Style>("TitleLabelStyle"), Text = "Debit", HorizontalOptions = LayoutOptions.EndAndExpand };
            Grid.SetRow(debitLabel, 0);
            Grid.SetColumn(debitLabel, 2);
            statementHeaderGrid.Children.Add(debitLabel);
            statementHeaderFrame.Content = statementHeaderGrid;
            statementHeaderLayout.Children.Add(statementHeaderFrame);
            statementContent.Children.Add(statementHeaderLayout);

            var noStatementLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 10) };
            noStatementLayout.SetBinding(IsVisibleProperty, new Binding("IsNoFinancialStmt"));
            var noStatementFrame = new Frame
            {
                Padding = new Thickness(10),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true,
                BorderColor = GetStaticResource<Color>("BorderColor"),
                BackgroundColor = Color.White
            };
            var noStatementLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetStaticResource<Style>("DescriptionLabelStyle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            noStatementLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
            noStatementFrame.Content = noStatementLabel;
            noStatementLayout.Children.Add(noStatementFrame);
            statementContent.Children.Add(noStatementLayout);

            var statementList = new SwipeGestureListview
            {
                BackgroundColor = GetStaticResource<Color>("ListViewBackgroundColor"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            statementList.SetBinding(ListView.ItemsSourceProperty, new Binding("FinancialStatementData.StatementList"));
            var statementTemplateLoader = new StatementTemplate { root = this };
            var statementTemplate = new DataTemplate(statementTemplateLoader.LoadDataTemplate);
            statementTemplateLoader.parentValues = new object[] { statementTemplate, statementList, statementContent, statementTab, tabView, mainGrid, null, this };
            statementList.ItemTemplate = statementTemplate;
            statementContent.Children.Add(statementList);

            statementTab.Content = statementContent;
            tabView.ItemSource.Add(statementTab);

            // Statement history tab
            var historyTab = new TabItem { HeaderText = "Statement History" };
            var historyContent = new StackLayout();

            var historyBalanceLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 15, 0)
            };
            var historyBalanceLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            var historyBalanceText = new FormattedString();
            historyBalanceText.Spans.Add(new Span { Text = "Your Current Balance: ", Style = GetStaticResource<Style>("TitleLabelStyle") });
            var historyAmountSpan = new Span { Style = GetStaticResource<Style>("DescriptionLabelStyle") };
            historyAmountSpan.SetBinding(Span.TextProperty, new Binding("FinancialStatementData.BalanceAmount"));
            historyBalanceText.Spans.Add(historyAmountSpan);
            var historyCurrencySpan = new Span { Style = GetStaticResource<Style>("DescriptionLabelStyle") };
            historyCurrencySpan.SetBinding(Span.TextProperty, new Binding("FinancialStatementData.CurrencyData.CurrencyCode", stringFormat: " {0}"));
            historyBalanceText.Spans.Add(historyCurrencySpan);
            historyBalanceLabel.FormattedText = historyBalanceText;
            historyBalanceLayout.Children.Add(historyBalanceLabel);
            historyContent.Children.Add(historyBalanceLayout);

            var historyHeaderLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };
            var historyHeaderFrame = new Frame
            {
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(10),
                BorderColor = GetStaticResource<Color>("BorderColor"),
                IsClippedToBounds = true,
                BackgroundColor = Color.White
            };
            var historyHeaderGrid = new Grid();
            historyHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            historyHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            historyHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            historyHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            var paymentDetailsLabel = new Label { Style = GetStaticResource<Style>("TitleLabelStyle"), Text = "Payment Details" };
            Grid.SetRow(paymentDetailsLabel, 0);
            Grid.SetColumn(paymentDetailsLabel, 0);
            historyHeaderGrid.Children.Add(paymentDetailsLabel);
            var amountLabel = new Label { Text = "Amount", Style = GetStaticResource<Style>("TitleLabelStyle"), HorizontalOptions = LayoutOptions.EndAndExpand };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 1);
            historyHeaderGrid.Children.Add(amountLabel);
            var paymentMethodLabel = new Label
            {
                Style = GetStaticResource<Style>("TitleLabelStyle"),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Text = "Payment Method"
            };
            Grid.SetRow(paymentMethodLabel, 0);
            Grid.SetColumn(paymentMethodLabel, 2);
            historyHeaderGrid.Children.Add(paymentMethodLabel);
            historyHeaderFrame.Content = historyHeaderGrid;
            historyHeaderLayout.Children.Add(historyHeaderFrame);
            historyContent.Children.Add(historyHeaderLayout);

            var noHistoryLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 10) };
            noHistoryLayout.SetBinding(IsVisibleProperty, new Binding("IsNoStmtHistory"));
            var noHistoryFrame = new Frame
            {
                Padding = new Thickness(10),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true,
                BorderColor = GetStaticResource<Color>("BorderColor"),
                BackgroundColor = Color.White
            };
            var noHistoryLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetStaticResource<Style>("DescriptionLabelStyle"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            noHistoryLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
            noHistoryFrame.Content = noHistoryLabel;
            noHistoryLayout.Children.Add(noHistoryFrame);
            historyContent.Children.Add(noHistoryLayout);

            var historyList = new SwipeGestureListview(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HasUnevenRows = true,
                BackgroundColor = GetStaticResource<Color>("ListViewBackgroundColor"),
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None
            };
            historyList.SetBinding(ListView.ItemsSourceProperty, new Binding("StatementHistoryList", BindingMode.TwoWay));
            historyList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedHistoryStmt", BindingMode.TwoWay));
            var historyTemplateLoader = new StatementHistoryTemplate { root = this };
            var historyTemplate = new DataTemplate(historyTemplateLoader.LoadDataTemplate);
            historyTemplateLoader.parentValues = new object[] { historyTemplate, historyList, historyContent, historyTab, tabView, mainGrid, null, this };
            historyList.ItemTemplate = historyTemplate;
            historyContent.Children.Add(historyList);

            historyTab.Content = historyContent;
            tabView.ItemSource.Add(historyTab);
            mainGrid.Children.Add(tabView);

            var footer = new ContentView
            {
                ControlTemplate = GetStaticResource<ControlTemplate>("BeamFooterMenuTemplate"),
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(footer, 2);
            mainGrid.Children.Add(footer);

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);
            statementTemplateLoader.parentValues[6] = rootGrid;
            historyTemplateLoader.parentValues[6] = rootGrid;
            Content = rootGrid;
        }
    }
}
