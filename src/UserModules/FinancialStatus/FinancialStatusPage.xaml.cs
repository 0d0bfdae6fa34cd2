/*
 * Builds the financial status screen entirely in code as a four-row grid: a header, a student
 * selector, a star-height content row that takes the remaining space, and a footer menu, with
 * header, selector and footer drawn from application-resource templates. The content row has two
 * tab buttons whose commands and opacity come from the binding context, then a statement section
 * and a history section that are shown or hidden by IsFinancialVisible and IsHistoryVisible. Each
 * section stacks a balance line, a column-heading card, a no-data card and a list view. Most
 * bindings have no explicit source, so they resolve against the page's BindingContext.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Decorators;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Helpers.ControlHelpers;
using pelriTia.MobileApp.Models;
using pelriTia.MobileApp.Pages.WebViewPage;
using pelriTia.MobileApp.Renderers;
using pelriTia.Portal.ViewModels;
using pelriTia.Common.Framework.Contracts.Responses.Menu;
using pelriTia.Portal.Framework.Contracts.Responses.Reports;
using pelriTia.MobileApp.ViewModels;
using static pelriTia.MobileApp.Helpers.ControlHelpers.DynamicControlHelper;
using pelriTia.MobileApp.Pages;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.Helpers.Logger;

namespace pelriTia.MobileApp.Views.UserModules.FinancialStatus;

public partial class FinancialStatusPage : ContentPage
{
    private NavigationPage curnNavigationPage;
    public FinancialStatusPageViewModel ViewModelX;

    private FinancialStatusPage financialStatusPage;
    private ListView FinancialListView;
    private ListView HistoryListView;


    public FinancialStatusPage()
    {
        InitializeComponent();

        // The cast runs after the tree is built; a context of another type throws
        // InvalidCastException, and a null context leaves this field null.
        this.ViewModelX = (FinancialStatusPageViewModel)base.BindingContext;

        NavigationPage.SetHasNavigationBar(this, false);
    }

    /// <summary>
    /// The swipe gesture binds with the page itself as source and the path
    /// BindingContext.SideMenuClickCommand, so it follows any later change of the page's context.
    /// Each list view's item template gets this page as root.
    /// </summary>
    private void InitializeComponent()
    {
        financialStatusPage = this;

        NavigationPage.SetHasNavigationBar(this, false);
        SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

        var mainGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star)
            }
        };
        mainGrid.Resources = new ResourceDictionary
        {
            { "VisiblityConverter", new VisiblityConverter() }
        };
        mainGrid.SetValue(BackgroundColorProperty, GetStaticResource("BorderColor"));

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: financialStatusPage));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var header = new ContentView
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            BackgroundColor = Colors.White
        };
        header.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
        Grid.SetRow(header, 0);
        Grid.SetColumn(header, 0);
        mainGrid.Children.Add(header);

        var studentSelection = new ContentView
        {
            Margin = new Thickness(0, 0, 0, 0)
        };
        studentSelection.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamStudentSelection"));
        studentSelection.SetValue(BackgroundColorProperty, GetStaticResource("BorderColor"));
        Grid.SetRow(studentSelection, 1);
        Grid.SetColumn(studentSelection, 0);
        mainGrid.Children.Add(studentSelection);

        var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetRow(contentLayout, 2);
        Grid.SetColumn(contentLayout, 0);

        var tabsGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            ColumnSpacing = 0,
            RowDefinitions = { new RowDefinition(new GridLength(50)) },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            }
        };
        tabsGrid.Children.Add(CreateTabButton("Financial Statement", "FinancialCommand", "FinancialButtonOpacity", 0));
        tabsGrid.Children.Add(CreateTabButton("Payment History", "HistoryCommand", "HistoryButtonOpacity", 1));
        contentLayout.Children.Add(new StackLayout
        {
            Margin = new Thickness(5, 0, 5, 0),
            Children = { tabsGrid }
        });

        var statementHeaderGrid = CreateColumnsGrid();
        var descriptionLabel = CreateTitleLabel("Description", 0);
        descriptionLabel.FontSize = 16;
        descriptionLabel.FontAttributes = FontAttributes.Bold;
        descriptionLabel.FontFamily = "";
        descriptionLabel.TextColor = Colors.Black;
        statementHeaderGrid.Children.Add(descriptionLabel);
        var creditLabel = CreateTitleLabel("Credit", 1);
        creditLabel.FontSize = 16;
        creditLabel.TextColor = Colors.Green;
        creditLabel.FontFamily = "";
        creditLabel.FontAttributes = FontAttributes.Bold;
        creditLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        statementHeaderGrid.Children.Add(creditLabel);
        var debitLabel = CreateTitleLabel("Debit", 2);
        debitLabel.TextColor = Colors.Red;
        debitLabel.FontFamily = "";
        debitLabel.FontSize = 16;
        debitLabel.FontAttributes = FontAttributes.Bold;
        debitLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        statementHeaderGrid.Children.Add(debitLabel);

        var financialLayout = new StackLayout();
        financialLayout.SetBinding(IsVisibleProperty, "IsFinancialVisible");
        financialLayout.Children.Add(CreateBalanceLayout());
        financialLayout.Children.Add(new StackLayout
        {
            Padding = new Thickness(10, 10, 10, 0),
            Children = { CreateCardFrame(statementHeaderGrid) }
        });
        financialLayout.Children.Add(CreateNoDataLayout("IsNoFinancialStmt"));
        contentLayout.Children.Add(financialLayout);

        FinancialListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            ItemTemplate = new DataTemplate(new FinancialItemTemplate { root = this }.LoadDataTemplate)
        };
        FinancialListView.SetBinding(ListView.ItemsSourceProperty, "FinancialStatementData.StatementList");
        FinancialListView.SetBinding(IsVisibleProperty, "IsFinancialVisible");
        FinancialListView.SetValue(BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
        contentLayout.Children.Add(FinancialListView);

        var historyHeaderGrid = CreateColumnsGrid();
        historyHeaderGrid.Children.Add(CreateTitleLabel("Payment Details", 0));
        var amountLabel = CreateTitleLabel("Amount", 1);
        amountLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        historyHeaderGrid.Children.Add(amountLabel);
        var paymentMethodLabel = CreateTitleLabel("Payment Method", 2);
        paymentMethodLabel.HorizontalTextAlignment = TextAlignment.End;
        paymentMethodLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
        historyHeaderGrid.Children.Add(paymentMethodLabel);

        var historyHeaderFrame = CreateCardFrame(historyHeaderGrid);
        historyHeaderFrame.SetBinding(IsVisibleProperty, new Binding("IsNoStmtHistory", converter: (IValueConverter)GetStaticResource("ReverseBoolValueConverter")));

        var historyLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        historyLayout.SetBinding(IsVisibleProperty, "IsHistoryVisible");
        historyLayout.Children.Add(CreateBalanceLayout());
        historyLayout.Children.Add(new StackLayout
        {
            Padding = new Thickness(10, 10, 10, 0),
            Children = { historyHeaderFrame }
        });
        historyLayout.Children.Add(CreateNoDataLayout("IsNoStmtHistory"));

        HistoryListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            HasUnevenRows = true,
            SelectionMode = ListViewSelectionMode.None,
            VerticalOptions = LayoutOptions.FillAndExpand,
            SeparatorVisibility = SeparatorVisibility.None,
            ItemTemplate = new DataTemplate(new HistoryItemTemplate { root = this }.LoadDataTemplate)
        };
        HistoryListView.SetBinding(ListView.ItemsSourceProperty, new Binding("StatementHistoryList", BindingMode.TwoWay));
        HistoryListView.SetValue(BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
        HistoryListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedHistoryStmt", BindingMode.TwoWay));
        historyLayout.Children.Add(HistoryListView);
        contentLayout.Children.Add(historyLayout);

        mainGrid.Children.Add(contentLayout);

        var footerMenu = new ContentView
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        footerMenu.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamFooterMenuTemplate"));
        var footerLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            Children = { footerMenu }
        };
        Grid.SetRow(footerLayout, 3);
        Grid.SetColumn(footerLayout, 0);
        mainGrid.Children.Add(footerLayout);

        Content = mainGrid;
    }

    /// <summary>
    /// Only the application-level dictionary is read; the Resources set on mainGrid are not
    /// consulted here.
    /// </summary>
    private static object GetStaticResource(string key)
    {
        return Application.Current.Resources[key];
    }

    /// <summary>
    /// The button takes its text color from the theme setting, while its command and opacity bind
    /// to the given context paths, so the view model marks the active tab through opacity. The
    /// column is set on the wrapper, because the wrapper is what goes into the tabs grid.
    /// </summary>
    private static StackLayout CreateTabButton(string text, string commandPath, string opacityPath, int column)
    {
        var button = new Button
        {
            Text = text,
            FontSize = 16,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            BackgroundColor = Colors.White,
            CornerRadius = 0,
            Margin = new Thickness(0, 10, 0, 0),
            HeightRequest = 40,
            Padding = new Thickness(0)
        };
        button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        button.SetBinding(Button.CommandProperty, commandPath);
        button.SetBinding(OpacityProperty, opacityPath);

        var layout = new StackLayout
        {
            Spacing = 0,
            Children = { button }
        };
        Grid.SetColumn(layout, column);
        return layout;
    }

    /// <summary>
    /// Built once per section, so each section gets its own copy of the balance line.
    /// </summary>
    private static StackLayout CreateBalanceLayout()
    {
        var formattedText = new FormattedString();

        var titleSpan = new Span { Text = "Your Current Balance: " };
        titleSpan.SetValue(Span.StyleProperty, GetStaticResource("TitleLabelStyle"));
        formattedText.Spans.Add(titleSpan);

        var amountSpan = new Span();
        amountSpan.SetBinding(Span.TextProperty, "FinancialStatementData.BalanceAmount");
        amountSpan.SetValue(Span.StyleProperty, GetStaticResource("DescriptionLabelStyle"));
        amountSpan.FontAttributes = FontAttributes.Bold;
        amountSpan.FontFamily = "";
        formattedText.Spans.Add(amountSpan);

        var currencySpan = new Span();
        // The format puts a space before the code, so a currency code of ABC shows as " ABC" after
        // the amount.
        currencySpan.SetBinding(Span.TextProperty, new Binding("FinancialStatementData.CurrencyData.CurrencyCode", stringFormat: " {0}"));
        currencySpan.SetValue(Span.StyleProperty, GetStaticResource("DescriptionLabelStyle"));
        currencySpan.FontAttributes = FontAttributes.Bold;
        currencySpan.FontFamily = "";
        formattedText.Spans.Add(currencySpan);

        return new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 10, 15, 0),
            Children =
            {
                new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    FormattedText = formattedText
                }
            }
        };
    }

    /// <summary>
    /// The star weights split the width 60/20/20; on a 300-unit grid that gives columns of 180, 60
    /// and 60.
    /// </summary>
    private static Grid CreateColumnsGrid()
    {
        return new Grid
        {
            RowDefinitions = { new RowDefinition(GridLength.Auto) },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.6, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.2, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.2, GridUnitType.Star))
            }
        };
    }

    /// <summary>
    /// The label gets row 0 and the given column; the caller adds it to the grid.
    /// </summary>
    private static Label CreateTitleLabel(string text, int column)
    {
        var label = new Label { Text = text };
        label.SetValue(StyleProperty, GetStaticResource("TitleLabelStyle"));
        Grid.SetRow(label, 0);
        Grid.SetColumn(label, column);
        return label;
    }

    private static Frame CreateCardFrame(View content)
    {
        var frame = new Frame
        {
            Padding = new Thickness(10),
            CornerRadius = 5,
            HasShadow = false,
            IsClippedToBounds = true,
            BackgroundColor = Colors.White,
            Content = content
        };
        frame.SetValue(Frame.BorderColorProperty, GetStaticResource("BorderColor"));
        return frame;
    }

    /// <summary>
    /// The card's text comes from NoDataFound, and visibilityPath picks the flag that shows it,
    /// such as IsNoFinancialStmt for the statement section.
    /// </summary>
    private static StackLayout CreateNoDataLayout(string visibilityPath)
    {
        var noDataLabel = new Label
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Start
        };
        noDataLabel.SetBinding(Label.TextProperty, "NoDataFound");
        noDataLabel.SetValue(StyleProperty, GetStaticResource("DescriptionLabelStyle"));

        var layout = new StackLayout
        {
            Padding = new Thickness(10, 10, 10, 10),
            Children = { CreateCardFrame(noDataLabel) }
        };
        layout.SetBinding(IsVisibleProperty, visibilityPath);
        return layout;
    }
}
