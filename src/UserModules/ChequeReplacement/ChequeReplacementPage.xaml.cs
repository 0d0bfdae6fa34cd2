using pelriTia.MobileApp.Forms;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement;

public partial class ChequeReplacementPage : ContentPage
{
    /// <summary>
    /// Builds the page tree in code; names registered here must match the fields assigned below.
    /// </summary>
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
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star) },
            Margin = new Thickness(0d)
        };
        mainGrid.SetValue(VisualElement.BackgroundColorProperty, StaticResource("BorderColor"));

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var headerView = new ContentView { VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Colors.White };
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
            BackgroundColor = Colors.White,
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
            BackgroundColor = Colors.White,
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
        noInvoiceFrame.BackgroundColor = Colors.White;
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
        var pendingTemplateLoader = new PendingPdcTemplateLoader {_scope0 = nameScope,_scope1 = nameScope,_scope2 = nameScope,_scope3 = nameScope,_scope4 = nameScope,_scope5 = nameScope,_scope6 = nameScope,_scope7 = nameScope,_scope8 = nameScope,_scope9 = nameScope,_scope10 = nameScope,_scope11 = nameScope,_scope12 = nameScope,_scope13 = nameScope,_scope14 = nameScope,_scope15 = nameScope,_scope16 = nameScope,_scope17 = nameScope,_scope18 = nameScope,_scope19 = nameScope,_scope20 = nameScope,_scope21 = nameScope,_scope22 = nameScope,_scope23 = nameScope,_scope24 = nameScope,_scope25 = nameScope,_scope26 = nameScope,_scope27 = nameScope,_scope28 = nameScope,_scope29 = nameScope,_scope30 = nameScope,_scope31 = nameScope,_scope32 = nameScope,_scope33 = nameScope,_scope34 = nameScope,_scope35 = nameScope,_scope36 = nameScope,_scope37 = nameScope,_scope38 = nameScope,_scope39 = nameScope,_scope40 = nameScope,_scope41 = nameScope,_scope42 = nameScope,_scope43 = nameScope,_scope44 = nameScope,_scope45 = nameScope,_scope46 = nameScope,_scope47 = nameScope,_scope48 = nameScope,_scope49 = nameScope,_scope50 = nameScope,_scope51 = nameScope,_scope52 = nameScope,_scope53 = nameScope,_scope54 = nameScope,_scope55 = nameScope,_scope56 = nameScope,_scope57 = nameScope,_scope58 = nameScope,_scope59 = nameScope,_scope60 = nameScope,_scope61 = nameScope,_scope62 = nameScope,_scope63 = nameScope,_scope64 = nameScope,_scope65 = nameScope,_scope66 = nameScope,_scope67 = nameScope,_scope68 = nameScope,_scope69 = nameScope,_scope70 = nameScope,_scope71 = nameScope,_scope72 = nameScope,_scope73 = nameScope,_scope74 = nameScope,_scope75 = nameScope,_scope76 = nameScope,_scope77 = nameScope,_scope78 = nameScope,_scope79 = nameScope,_scope80 = nameScope,_scope81 = nameScope,_scope82 = nameScope,_scope83 = nameScope,_scope84 = nameScope,_scope85 = nameScope,_scope86 = nameScope,_scope87 = nameScope,_scope88 = nameScope,_scope89 = nameScope,_scope90 = nameScope,_scope91 = nameScope,_scope92 = nameScope,_scope93 = nameScope,_scope94 = nameScope,_scope95 = nameScope,_scope96 = nameScope,_scope97 = nameScope,_scope98 = nameScope,_scope99 = nameScope,_scope100 = nameScope,_scope101 = nameScope,_scope102 = nameScope,_scope103 = nameScope,_scope104 = nameScope,_scope105 = nameScope,_scope106 = nameScope,_scope107 = nameScope,_scope108 = nameScope,_scope109 = nameScope,_scope110 = nameScope,_scope111 = nameScope,_scope112 = nameScope,_scope113 = nameScope,_scope114 = nameScope,_scope115 = nameScope,_scope116 = nameScope,_scope117 = nameScope,_scope118 = nameScope,_scope119 = nameScope,_scope120 = nameScope,_scope121 = nameScope,_scope122 = nameScope,_scope123 = nameScope,_scope124 = nameScope,_scope125 = nameScope,_scope126 = nameScope,_scope127 = nameScope,_scope128 = nameScope,_scope129 = nameScope,_scope130 = nameScope,_scope131 = nameScope,_scope132 = nameScope,_scope133 = nameScope,_scope134 = nameScope,_scope135 = nameScope,_scope136 = nameScope,_scope137 = nameScope,_scope138 = nameScope,_scope139 = nameScope,_scope140 = nameScope,_scope141 = nameScope,_scope142 = nameScope,_scope143 = nameScope,_scope144 = nameScope,_scope145 = nameScope,_scope146 = nameScope,_scope147 = nameScope,_scope148 = nameScope,_scope149 = nameScope,_scope150 = nameScope,_scope151 = nameScope,_scope152 = nameScope,_scope153 = nameScope,_scope154 = nameScope,_scope155 = nameScope,_scope156 = nameScope,_scope157 = nameScope,_scope158 = nameScope,_scope159 = nameScope,_scope160 = nameScope,_scope161 = nameScope,_scope162 = nameScope,_scope163 = nameScope,_scope164 = nameScope,_scope165 = nameScope,_scope166 = nameScope,_scope167 = nameScope,_scope168 = nameScope,_scope169 = nameScope,_scope170 = nameScope,_scope171 = nameScope,_scope172 = nameScope,_scope173 = nameScope,_scope174 = nameScope,_scope175 = nameScope,_scope176 = nameScope,_scope177 = nameScope,_scope178 = nameScope,_scope179 = nameScope,_scope180 = nameScope,_scope181 = nameScope,_scope182 = nameScope,_scope183 = nameScope,_scope184 = nameScope,_scope185 = nameScope,_scope186 = nameScope,_scope187 = nameScope,_scope188 = nameScope,_scope189 = nameScope,_scope190 = nameScope,_scope191 = nameScope,_scope192 = nameScope,_scope193 = nameScope,_scope194 = nameScope,_scope195 = nameScope,_scope196 = nameScope,_scope197 = nameScope,_scope198 = nameScope,_scope199 = nameScope,_scope200 = nameScope,_scope201 = nameScope,_scope202 = nameScope,_scope203 = nameScope,_scope204 = nameScope,_scope205 = nameScope,_scope206 = nameScope,_scope207 = nameScope,_scope208 = nameScope,_scope209 = nameScope,_scope210 = nameScope,_scope211 = nameScope,_scope212 = nameScope,_scope213 = nameScope,_scope214 = nameScope,_scope215 = nameScope,_scope216 = nameScope,_scope217 = nameScope,_scope218 = nameScope,_scope219 = nameScope,_scope220 = nameScope,_scope221 = nameScope,_scope222 = nameScope,_scope223 = nameScope,_scope224 = nameScope,_scope225 = nameScope,_scope226 = nameScope,_scope227 = nameScope,_scope228 = nameScope,_scope229 = nameScope,_scope230 = nameScope,_scope231 = nameScope,_scope232 = nameScope,_scope233 = nameScope,_scope234 = nameScope,_scope235 = nameScope,_scope236 = nameScope,_scope237 = nameScope,_scope238 = nameScope,_scope239 = nameScope,_scope240 = nameScope,_scope241 = nameScope,_scope242 = nameScope,_scope243 = nameScope,_scope244 = nameScope,_scope245 = nameScope,_scope246 = nameScope,_scope247 = nameScope,_scope248 = nameScope,_scope249 = nameScope,_scope250 = nameScope,_scope251 = nameScope,_scope252 = nameScope,_scope253 = nameScope,_scope254 = nameScope,_scope255 = nameScope,_scope256 = nameScope,_scope257 = nameScope,_scope258 = nameScope,_scope259 = nameScope,_scope260 = nameScope,_scope261 = nameScope,_scope262 = nameScope,_scope263 = nameScope,_scope264 = nameScope,_scope265 = nameScope,_scope266 = nameScope,_scope267 = nameScope,_scope268 = nameScope,_scope269 = nameScope,_scope270 = nameScope,_scope271 = nameScope,_scope272 = nameScope,_scope273 = nameScope,_scope274 = nameScope,_scope275 = nameScope,_scope276 = nameScope,_scope277 = nameScope,_scope278 = nameScope,_scope279 = nameScope,_scope280 = nameScope,_scope281 = nameScope,_scope282 = nameScope,_scope283 = nameScope,_scope284 = nameScope,_scope285 = nameScope,_scope286 = nameScope,_scope287 = nameScope,_scope288 = nameScope,_scope289 = nameScope,_scope290 = nameScope,_scope291 = nameScope,_scope292 = nameScope,_scope293 = nameScope,_scope294 = nameScope,_scope295 = nameScope,_scope296 = nameScope,_scope297 = nameScope,_scope298 = nameScope,_scope299 = nameScope,_scope300 = nameScope,_scope301 = nameScope,_scope302 = nameScope,_scope303 = nameScope,_scope304 = nameScope,_scope305 = nameScope,_scope306 = nameScope,_scope307 = nameScope,_scope308 = nameScope,_scope309 = nameScope,_scope310 = nameScope,_scope311 = nameScope,_scope312 = nameScope,_scope313 = nameScope,_scope314 = nameScope,_scope315 = nameScope,_scope316 = nameScope,_scope317 = nameScope,_scope318 = nameScope,_scope319 = nameScope,_scope320 = nameScope,_scope321 = nameScope,_scope322 = nameScope,_scope323 = nameScope,_scope324 = nameScope,_scope325 = nameScope,_scope326 = nameScope,_scope327 = nameScope,_scope328 = nameScope,_scope329 = nameScope,_scope330 = nameScope,_scope331 = nameScope,_scope332 = nameScope,_scope333 = nameScope,_scope334 = nameScope,_scope335 = nameScope,_scope336 = nameScope,_scope337 = nameScope,_scope338 = nameScope,_scope339 = nameScope,_scope340 = nameScope,_scope341 = nameScope,_scope342 = nameScope,_scope343 = nameScope,_scope344 = nameScope,_scope345 = nameScope,_scope346 = nameScope,_scope347 = nameScope,_scope348 = nameScope,_scope349 = nameScope,_scope350 = nameScope,_scope351 = nameScope,_scope352 = nameScope,_scope353 = nameScope,_scope354 = nameScope,_scope355 = nameScope,parentValues = new object[] { pendingTemplate, pendingListView, paymentLayout, contentLayout, mainGrid, this }, root = this};
        pendingTemplate.LoadTemplate = pendingTemplateLoader.LoadDataTemplate;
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
        var bouncedTemplateLoader = new BouncedPdcTemplateLoader {_scope0 = nameScope,_scope1 = nameScope,_scope2 = nameScope,_scope3 = nameScope,_scope4 = nameScope,_scope5 = nameScope,_scope6 = nameScope,_scope7 = nameScope,_scope8 = nameScope,_scope9 = nameScope,_scope10 = nameScope,_scope11 = nameScope,_scope12 = nameScope,_scope13 = nameScope,_scope14 = nameScope,_scope15 = nameScope,_scope16 = nameScope,_scope17 = nameScope,_scope18 = nameScope,_scope19 = nameScope,_scope20 = nameScope,_scope21 = nameScope,_scope22 = nameScope,_scope23 = nameScope,_scope24 = nameScope,_scope25 = nameScope,_scope26 = nameScope,_scope27 = nameScope,_scope28 = nameScope,_scope29 = nameScope,_scope30 = nameScope,_scope31 = nameScope,_scope32 = nameScope,_scope33 = nameScope,_scope34 = nameScope,_scope35 = nameScope,_scope36 = nameScope,_scope37 = nameScope,_scope38 = nameScope,_scope39 = nameScope,_scope40 = nameScope,_scope41 = nameScope,_scope42 = nameScope,_scope43 = nameScope,_scope44 = nameScope,_scope45 = nameScope,_scope46 = nameScope,_scope47 = nameScope,_scope48 = nameScope,_scope49 = nameScope,_scope50 = nameScope,_scope51 = nameScope,_scope52 = nameScope,_scope53 = nameScope,_scope54 = nameScope,_scope55 = nameScope,_scope56 = nameScope,_scope57 = nameScope,_scope58 = nameScope,_scope59 = nameScope,_scope60 = nameScope,_scope61 = nameScope,_scope62 = nameScope,_scope63 = nameScope,_scope64 = nameScope,_scope65 = nameScope,_scope66 = nameScope,_scope67 = nameScope,_scope68 = nameScope,_scope69 = nameScope,_scope70 = nameScope,_scope71 = nameScope,_scope72 = nameScope,_scope73 = nameScope,_scope74 = nameScope,_scope75 = nameScope,_scope76 = nameScope,_scope77 = nameScope,_scope78 = nameScope,_scope79 = nameScope,_scope80 = nameScope,_scope81 = nameScope,_scope82 = nameScope,_scope83 = nameScope,_scope84 = nameScope,_scope85 = nameScope,_scope86 = nameScope,_scope87 = nameScope,_scope88 = nameScope,_scope89 = nameScope,_scope90 = nameScope,_scope91 = nameScope,_scope92 = nameScope,_scope93 = nameScope,_scope94 = nameScope,_scope95 = nameScope,_scope96 = nameScope,_scope97 = nameScope,_scope98 = nameScope,_scope99 = nameScope,_scope100 = nameScope,_scope101 = nameScope,_scope102 = nameScope,_scope103 = nameScope,_scope104 = nameScope,_scope105 = nameScope,_scope106 = nameScope,_scope107 = nameScope,_scope108 = nameScope,_scope109 = nameScope,_scope110 = nameScope,_scope111 = nameScope,_scope112 = nameScope,_scope113 = nameScope,_scope114 = nameScope,_scope115 = nameScope,_scope116 = nameScope,_scope117 = nameScope,_scope118 = nameScope,_scope119 = nameScope,_scope120 = nameScope,_scope121 = nameScope,_scope122 = nameScope,_scope123 = nameScope,_scope124 = nameScope,_scope125 = nameScope,_scope126 = nameScope,_scope127 = nameScope,_scope128 = nameScope,_scope129 = nameScope,_scope130 = nameScope,_scope131 = nameScope,_scope132 = nameScope,_scope133 = nameScope,_scope134 = nameScope,_scope135 = nameScope,_scope136 = nameScope,_scope137 = nameScope,_scope138 = nameScope,_scope139 = nameScope,_scope140 = nameScope,_scope141 = nameScope,_scope142 = nameScope,_scope143 = nameScope,_scope144 = nameScope,_scope145 = nameScope,_scope146 = nameScope,_scope147 = nameScope,_scope148 = nameScope,_scope149 = nameScope,_scope150 = nameScope,_scope151 = nameScope,_scope152 = nameScope,_scope153 = nameScope,_scope154 = nameScope,_scope155 = nameScope,_scope156 = nameScope,_scope157 = nameScope,_scope158 = nameScope,_scope159 = nameScope,_scope160 = nameScope,_scope161 = nameScope,_scope162 = nameScope,_scope163 = nameScope,_scope164 = nameScope,_scope165 = nameScope,_scope166 = nameScope,_scope167 = nameScope,_scope168 = nameScope,_scope169 = nameScope,_scope170 = nameScope,_scope171 = nameScope,_scope172 = nameScope,_scope173 = nameScope,_scope174 = nameScope,_scope175 = nameScope,_scope176 = nameScope,_scope177 = nameScope,_scope178 = nameScope,_scope179 = nameScope,_scope180 = nameScope,_scope181 = nameScope,_scope182 = nameScope,_scope183 = nameScope,_scope184 = nameScope,_scope185 = nameScope,_scope186 = nameScope,_scope187 = nameScope,_scope188 = nameScope,_scope189 = nameScope,_scope190 = nameScope,_scope191 = nameScope,_scope192 = nameScope,_scope193 = nameScope,_scope194 = nameScope,_scope195 = nameScope,_scope196 = nameScope,_scope197 = nameScope,_scope198 = nameScope,_scope199 = nameScope,_scope200 = nameScope,_scope201 = nameScope,_scope202 = nameScope,_scope203 = nameScope,_scope204 = nameScope,_scope205 = nameScope,_scope206 = nameScope,_scope207 = nameScope,_scope208 = nameScope,_scope209 = nameScope,_scope210 = nameScope,_scope211 = nameScope,_scope212 = nameScope,_scope213 = nameScope,_scope214 = nameScope,_scope215 = nameScope,_scope216 = nameScope,_scope217 = nameScope,_scope218 = nameScope,_scope219 = nameScope,_scope220 = nameScope,_scope221 = nameScope,_scope222 = nameScope,_scope223 = nameScope,_scope224 = nameScope,_scope225 = nameScope,_scope226 = nameScope,_scope227 = nameScope,_scope228 = nameScope,_scope229 = nameScope,_scope230 = nameScope,_scope231 = nameScope,_scope232 = nameScope,_scope233 = nameScope,_scope234 = nameScope,_scope235 = nameScope,_scope236 = nameScope,_scope237 = nameScope,_scope238 = nameScope,_scope239 = nameScope,_scope240 = nameScope,_scope241 = nameScope,_scope242 = nameScope,_scope243 = nameScope,_scope244 = nameScope,_scope245 = nameScope,_scope246 = nameScope,_scope247 = nameScope,_scope248 = nameScope,_scope249 = nameScope,_scope250 = nameScope,_scope251 = nameScope,_scope252 = nameScope,_scope253 = nameScope,_scope254 = nameScope,_scope255 = nameScope,_scope256 = nameScope,_scope257 = nameScope,_scope258 = nameScope,_scope259 = nameScope,_scope260 = nameScope,_scope261 = nameScope,_scope262 = nameScope,_scope263 = nameScope,_scope264 = nameScope,_scope265 = nameScope,_scope266 = nameScope,_scope267 = nameScope,_scope268 = nameScope,_scope269 = nameScope,_scope270 = nameScope,_scope271 = nameScope,_scope272 = nameScope,_scope273 = nameScope,_scope274 = nameScope,_scope275 = nameScope,_scope276 = nameScope,_scope277 = nameScope,_scope278 = nameScope,_scope279 = nameScope,_scope280 = nameScope,_scope281 = nameScope,_scope282 = nameScope,_scope283 = nameScope,_scope284 = nameScope,_scope285 = nameScope,_scope286 = nameScope,_scope287 = nameScope,_scope288 = nameScope,_scope289 = nameScope,_scope290 = nameScope,_scope291 = nameScope,_scope292 = nameScope,_scope293 = nameScope,_scope294 = nameScope,_scope295 = nameScope,_scope296 = nameScope,_scope297 = nameScope,_scope298 = nameScope,_scope299 = nameScope,_scope300 = nameScope,_scope301 = nameScope,_scope302 = nameScope,_scope303 = nameScope,_scope304 = nameScope,_scope305 = nameScope,_scope306 = nameScope,_scope307 = nameScope,_scope308 = nameScope,_scope309 = nameScope,_scope310 = nameScope,_scope311 = nameScope,_scope312 = nameScope,_scope313 = nameScope,_scope314 = nameScope,_scope315 = nameScope,_scope316 = nameScope,_scope317 = nameScope,_scope318 = nameScope,_scope319 = nameScope,_scope320 = nameScope,_scope321 = nameScope,_scope322 = nameScope,_scope323 = nameScope,_scope324 = nameScope,_scope325 = nameScope,_scope326 = nameScope,_scope327 = nameScope,_scope328 = nameScope,_scope329 = nameScope,_scope330 = nameScope,_scope331 = nameScope,_scope332 = nameScope,_scope333 = nameScope,_scope334 = nameScope,_scope335 = nameScope,_scope336 = nameScope,_scope337 = nameScope,_scope338 = nameScope,_scope339 = nameScope,_scope340 = nameScope,_scope341 = nameScope,_scope342 = nameScope,_scope343 = nameScope,_scope344 = nameScope,_scope345 = nameScope,_scope346 = nameScope,_scope347 = nameScope,_scope348 = nameScope,_scope349 = nameScope,_scope350 = nameScope,_scope351 = nameScope,_scope352 = nameScope,_scope353 = nameScope,_scope354 = nameScope,_scope355 = nameScope,parentValues = new object[] { bouncedTemplate, bouncedListView, paymentLayout, contentLayout, mainGrid, this }, root = this};
        bouncedTemplate.LoadTemplate = bouncedTemplateLoader.LoadDataTemplate;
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
        payNowButton.TextColor = Colors.White;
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
        noHistoryFrame.BackgroundColor = Colors.White;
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
        var historyTemplateLoader = new PdcHistoryTemplateLoader {_scope0 = nameScope,_scope1 = nameScope,_scope2 = nameScope,_scope3 = nameScope,_scope4 = nameScope,_scope5 = nameScope,_scope6 = nameScope,_scope7 = nameScope,_scope8 = nameScope,_scope9 = nameScope,_scope10 = nameScope,_scope11 = nameScope,_scope12 = nameScope,_scope13 = nameScope,_scope14 = nameScope,_scope15 = nameScope,_scope16 = nameScope,_scope17 = nameScope,_scope18 = nameScope,_scope19 = nameScope,_scope20 = nameScope,_scope21 = nameScope,_scope22 = nameScope,_scope23 = nameScope,_scope24 = nameScope,_scope25 = nameScope,_scope26 = nameScope,_scope27 = nameScope,_scope28 = nameScope,_scope29 = nameScope,_scope30 = nameScope,_scope31 = nameScope,_scope32 = nameScope,_scope33 = nameScope,_scope34 = nameScope,_scope35 = nameScope,_scope36 = nameScope,_scope37 = nameScope,_scope38 = nameScope,_scope39 = nameScope,_scope40 = nameScope,_scope41 = nameScope,_scope42 = nameScope,_scope43 = nameScope,_scope44 = nameScope,_scope45 = nameScope,_scope46 = nameScope,_scope47 = nameScope,_scope48 = nameScope,_scope49 = nameScope,_scope50 = nameScope,_scope51 = nameScope,_scope52 = nameScope,_scope53 = nameScope,_scope54 = nameScope,_scope55 = nameScope,_scope56 = nameScope,_scope57 = nameScope,_scope58 = nameScope,_scope59 = nameScope,_scope60 = nameScope,_scope61 = nameScope,_scope62 = nameScope,_scope63 = nameScope,_scope64 = nameScope,_scope65 = nameScope,_scope66 = nameScope,_scope67 = nameScope,_scope68 = nameScope,_scope69 = nameScope,_scope70 = nameScope,_scope71 = nameScope,_scope72 = nameScope,_scope73 = nameScope,_scope74 = nameScope,_scope75 = nameScope,_scope76 = nameScope,_scope77 = nameScope,_scope78 = nameScope,_scope79 = nameScope,_scope80 = nameScope,_scope81 = nameScope,_scope82 = nameScope,_scope83 = nameScope,_scope84 = nameScope,_scope85 = nameScope,_scope86 = nameScope,_scope87 = nameScope,_scope88 = nameScope,_scope89 = nameScope,_scope90 = nameScope,_scope91 = nameScope,_scope92 = nameScope,_scope93 = nameScope,_scope94 = nameScope,_scope95 = nameScope,_scope96 = nameScope,_scope97 = nameScope,_scope98 = nameScope,_scope99 = nameScope,_scope100 = nameScope,_scope101 = nameScope,_scope102 = nameScope,_scope103 = nameScope,_scope104 = nameScope,_scope105 = nameScope,_scope106 = nameScope,_scope107 = nameScope,_scope108 = nameScope,_scope109 = nameScope,_scope110 = nameScope,_scope111 = nameScope,_scope112 = nameScope,_scope113 = nameScope,_scope114 = nameScope,_scope115 = nameScope,_scope116 = nameScope,_scope117 = nameScope,_scope118 = nameScope,_scope119 = nameScope,_scope120 = nameScope,_scope121 = nameScope,_scope122 = nameScope,_scope123 = nameScope,_scope124 = nameScope,_scope125 = nameScope,_scope126 = nameScope,_scope127 = nameScope,_scope128 = nameScope,_scope129 = nameScope,_scope130 = nameScope,_scope131 = nameScope,_scope132 = nameScope,_scope133 = nameScope,_scope134 = nameScope,_scope135 = nameScope,_scope136 = nameScope,_scope137 = nameScope,_scope138 = nameScope,_scope139 = nameScope,_scope140 = nameScope,_scope141 = nameScope,_scope142 = nameScope,_scope143 = nameScope,_scope144 = nameScope,_scope145 = nameScope,_scope146 = nameScope,_scope147 = nameScope,_scope148 = nameScope,_scope149 = nameScope,_scope150 = nameScope,_scope151 = nameScope,_scope152 = nameScope,_scope153 = nameScope,_scope154 = nameScope,_scope155 = nameScope,_scope156 = nameScope,_scope157 = nameScope,_scope158 = nameScope,_scope159 = nameScope,_scope160 = nameScope,_scope161 = nameScope,_scope162 = nameScope,_scope163 = nameScope,_scope164 = nameScope,_scope165 = nameScope,_scope166 = nameScope,_scope167 = nameScope,_scope168 = nameScope,_scope169 = nameScope,_scope170 = nameScope,_scope171 = nameScope,_scope172 = nameScope,_scope173 = nameScope,_scope174 = nameScope,_scope175 = nameScope,_scope176 = nameScope,_scope177 = nameScope,_scope178 = nameScope,_scope179 = nameScope,_scope180 = nameScope,_scope181 = nameScope,_scope182 = nameScope,_scope183 = nameScope,_scope184 = nameScope,_scope185 = nameScope,_scope186 = nameScope,_scope187 = nameScope,_scope188 = nameScope,_scope189 = nameScope,_scope190 = nameScope,_scope191 = nameScope,_scope192 = nameScope,_scope193 = nameScope,_scope194 = nameScope,_scope195 = nameScope,_scope196 = nameScope,_scope197 = nameScope,_scope198 = nameScope,_scope199 = nameScope,_scope200 = nameScope,_scope201 = nameScope,_scope202 = nameScope,_scope203 = nameScope,_scope204 = nameScope,_scope205 = nameScope,_scope206 = nameScope,_scope207 = nameScope,_scope208 = nameScope,_scope209 = nameScope,_scope210 = nameScope,_scope211 = nameScope,_scope212 = nameScope,_scope213 = nameScope,_scope214 = nameScope,_scope215 = nameScope,_scope216 = nameScope,_scope217 = nameScope,_scope218 = nameScope,_scope219 = nameScope,_scope220 = nameScope,_scope221 = nameScope,_scope222 = nameScope,_scope223 = nameScope,_scope224 = nameScope,_scope225 = nameScope,_scope226 = nameScope,_scope227 = nameScope,_scope228 = nameScope,_scope229 = nameScope,_scope230 = nameScope,_scope231 = nameScope,_scope232 = nameScope,_scope233 = nameScope,_scope234 = nameScope,_scope235 = nameScope,_scope236 = nameScope,_scope237 = nameScope,_scope238 = nameScope,_scope239 = nameScope,_scope240 = nameScope,_scope241 = nameScope,_scope242 = nameScope,_scope243 = nameScope,_scope244 = nameScope,_scope245 = nameScope,_scope246 = nameScope,_scope247 = nameScope,_scope248 = nameScope,_scope249 = nameScope,_scope250 = nameScope,_scope251 = nameScope,_scope252 = nameScope,_scope253 = nameScope,_scope254 = nameScope,_scope255 = nameScope,_scope256 = nameScope,_scope257 = nameScope,_scope258 = nameScope,_scope259 = nameScope,_scope260 = nameScope,_scope261 = nameScope,_scope262 = nameScope,_scope263 = nameScope,_scope264 = nameScope,_scope265 = nameScope,_scope266 = nameScope,_scope267 = nameScope,_scope268 = nameScope,_scope269 = nameScope,_scope270 = nameScope,_scope271 = nameScope,_scope272 = nameScope,_scope273 = nameScope,_scope274 = nameScope,_scope275 = nameScope,_scope276 = nameScope,_scope277 = nameScope,_scope278 = nameScope,_scope279 = nameScope,_scope280 = nameScope,_scope281 = nameScope,_scope282 = nameScope,_scope283 = nameScope,_scope284 = nameScope,_scope285 = nameScope,_scope286 = nameScope,_scope287 = nameScope,_scope288 = nameScope,_scope289 = nameScope,_scope290 = nameScope,_scope291 = nameScope,_scope292 = nameScope,_scope293 = nameScope,_scope294 = nameScope,_scope295 = nameScope,_scope296 = nameScope,_scope297 = nameScope,_scope298 = nameScope,_scope299 = nameScope,_scope300 = nameScope,_scope301 = nameScope,_scope302 = nameScope,_scope303 = nameScope,_scope304 = nameScope,_scope305 = nameScope,_scope306 = nameScope,_scope307 = nameScope,_scope308 = nameScope,_scope309 = nameScope,_scope310 = nameScope,_scope311 = nameScope,_scope312 = nameScope,_scope313 = nameScope,_scope314 = nameScope,_scope315 = nameScope,_scope316 = nameScope,_scope317 = nameScope,_scope318 = nameScope,_scope319 = nameScope,_scope320 = nameScope,_scope321 = nameScope,_scope322 = nameScope,_scope323 = nameScope,_scope324 = nameScope,_scope325 = nameScope,_scope326 = nameScope,_scope327 = nameScope,_scope328 = nameScope,_scope329 = nameScope,_scope330 = nameScope,_scope331 = nameScope,_scope332 = nameScope,_scope333 = nameScope,_scope334 = nameScope,_scope335 = nameScope,_scope336 = nameScope,_scope337 = nameScope,_scope338 = nameScope,_scope339 = nameScope,_scope340 = nameScope,_scope341 = nameScope,_scope342 = nameScope,_scope343 = nameScope,_scope344 = nameScope,_scope345 = nameScope,_scope346 = nameScope,_scope347 = nameScope,_scope348 = nameScope,_scope349 = nameScope,_scope350 = nameScope,_scope351 = nameScope,_scope352 = nameScope,_scope353 = nameScope,_scope354 = nameScope,_scope355 = nameScope,parentValues = new object[] { historyTemplate, historyListView, historyLayout, contentLayout, mainGrid, this }, root = this};
        historyTemplate.LoadTemplate = historyTemplateLoader.LoadDataTemplate;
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
