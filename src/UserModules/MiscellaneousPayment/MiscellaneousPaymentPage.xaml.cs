/*
 * Builds the payment page in code as a four-row grid (header, student selection, messages with
 * proforma list and pay-now total, footer), bound by property name to the binding context.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.MiscellaneousPayment;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.MiscellaneousPayment
{
    public partial class MiscellaneousPaymentPage : ContentPageBase<MiscellaneousPaymentForm>
    {
        private MiscellaneousPaymentPage miscellaneousPaymentPage;
        private ListView beamHistoryListview;

        public MiscellaneousPaymentPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The MemberNotNull attributes tell nullable analysis that this method assigns both
        /// fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.MemberNotNull("miscellaneousPaymentPage")]
        [System.Diagnostics.CodeAnalysis.MemberNotNull("beamHistoryListview")]
        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("miscellaneousPaymentPage", this);
            if (StyleId == null)
                StyleId = "miscellaneousPaymentPage";
            miscellaneousPaymentPage = this;

            var resources = Application.Current.Resources;

            NavigationPage.SetHasNavigationBar(this, false);
            SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = GridLength.Star } },
                Margin = new Thickness(0, 0, 0, 0),
                Resources = new ResourceDictionary()
            };
            rootGrid.SetValue(VisualElement.BackgroundColorProperty, resources["BorderColor"]);

            var swipeGesture = new SwipeGestureRecognizer();
            swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            swipeGesture.Direction = SwipeDirection.Right;
            rootGrid.GestureRecognizers.Add(swipeGesture);

            var header = new ContentView();
            header.SetValue(TemplatedView.ControlTemplateProperty, resources["BeamHeader"]);
            header.VerticalOptions = LayoutOptions.StartAndExpand;
            header.BackgroundColor = Color.White;
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            rootGrid.Children.Add(header);

            var studentSelection = new ContentView();
            studentSelection.SetValue(TemplatedView.ControlTemplateProperty, resources["BeamStudentSelection"]);
            studentSelection.SetValue(VisualElement.BackgroundColorProperty, resources["BorderColor"]);
            Grid.SetRow(studentSelection, 1);
            Grid.SetColumn(studentSelection, 0);
            studentSelection.Margin = new Thickness(0, 0, 0, 0);
            rootGrid.Children.Add(studentSelection);

            var contentLayout = new StackLayout();
            Grid.SetRow(contentLayout, 2);
            Grid.SetColumn(contentLayout, 0);

            var errorMessageLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };
            errorMessageLayout.SetBinding(VisualElement.IsVisibleProperty, "ErrorMessageVisibility");
            var errorMessageFrame = new Frame
            {
                Padding = new Thickness(5, 5, 5, 5),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true
            };
            errorMessageFrame.SetValue(Frame.BorderColorProperty, resources["BorderColor"]);
            errorMessageFrame.BackgroundColor = Color.White;
            var errorMessageLabel = new Label();
            errorMessageLabel.SetBinding(Label.TextProperty, "DescriptionMessage");
            errorMessageLabel.SetValue(VisualElement.StyleProperty, resources["DescriptionLabelStyle"]);
            errorMessageLabel.VerticalTextAlignment = TextAlignment.Center;
            errorMessageLabel.HorizontalTextAlignment = TextAlignment.Start;
            errorMessageLabel.TextType = TextType.Html;
            errorMessageFrame.Content = errorMessageLabel;
            errorMessageLayout.Children.Add(errorMessageFrame);
            contentLayout.Children.Add(errorMessageLayout);

            var noInvoiceLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 0) };
            noInvoiceLayout.SetBinding(VisualElement.IsVisibleProperty, "NoInvoiceFoundVisibility");
            var noInvoiceFrame = new Frame
            {
                Padding = new Thickness(5, 5, 5, 5),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = true
            };
            noInvoiceFrame.SetValue(Frame.BorderColorProperty, resources["BorderColor"]);
            noInvoiceFrame.BackgroundColor = Color.White;
            var noInvoiceLabel = new Label();
            noInvoiceLabel.SetBinding(Label.TextProperty, "NoDataFound");
            noInvoiceLabel.SetValue(VisualElement.StyleProperty, resources["DescriptionLabelStyle"]);
            noInvoiceLabel.VerticalTextAlignment = TextAlignment.Center;
            noInvoiceLabel.HorizontalTextAlignment = TextAlignment.Start;
            noInvoiceFrame.Content = noInvoiceLabel;
            noInvoiceLayout.Children.Add(noInvoiceFrame);
            contentLayout.Children.Add(noInvoiceLayout);

            var listLayout = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            beamHistoryListview = new ListView();
            nameScope.RegisterName("beamHistoryListview", beamHistoryListview);
            if (beamHistoryListview.StyleId == null)
                beamHistoryListview.StyleId = "beamHistoryListview";
            beamHistoryListview.SetBinding(ListView.ItemsSourceProperty, new Binding("ProformaList", BindingMode.TwoWay));
            beamHistoryListview.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedFeeDescriptions", BindingMode.TwoWay));
            beamHistoryListview.HasUnevenRows = true;
            beamHistoryListview.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            beamHistoryListview.SetValue(VisualElement.BackgroundColorProperty, resources["ListViewBackgroundColor"]);
            beamHistoryListview.VerticalOptions = LayoutOptions.FillAndExpand;
            beamHistoryListview.SeparatorVisibility = SeparatorVisibility.None;
            beamHistoryListview.SelectionMode = ListViewSelectionMode.None;
            beamHistoryListview.Margin = new Thickness(0, 0, 0, 0);
            beamHistoryListview.ItemTemplate = new DataTemplate(LoadDataTemplate);
            listLayout.Children.Add(beamHistoryListview);
            contentLayout.Children.Add(listLayout);

            var payNowLayout = new StackLayout();
            payNowLayout.SetBinding(VisualElement.IsVisibleProperty, "IsPayNowVisible");
            payNowLayout.VerticalOptions = LayoutOptions.EndAndExpand;

            var totalFrame = new Frame
            {
                CornerRadius = 5,
                HasShadow = false,
                Margin = new Thickness(10, -5, 10, 0)
            };
            totalFrame.SetValue(Frame.BorderColorProperty, resources["BorderColor"]);
            totalFrame.Padding = new Thickness(0);
            totalFrame.IsClippedToBounds = true;

            var totalLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            var totalAmountRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 0
            };
            var totalAmountLabel = new Label { Margin = new Thickness(0, 5, 5, 0) };
            var formattedTotal = new FormattedString();
            var totalCaptionSpan = new Span { Text = "Total Amount :" };
            totalCaptionSpan.SetValue(Span.StyleProperty, resources["DescriptionLabelStyle"]);
            formattedTotal.Spans.Add(totalCaptionSpan);
            formattedTotal.Spans.Add(new Span { Text = " " });
            var payAmountSpan = new Span();
            payAmountSpan.SetBinding(Span.TextProperty, "PayAmount");
            payAmountSpan.SetValue(Span.StyleProperty, resources["TitleLabelStyle"]);
            formattedTotal.Spans.Add(payAmountSpan);
            formattedTotal.Spans.Add(new Span { Text = " " });
            var currencySpan = new Span();
            currencySpan.SetBinding(Span.TextProperty, new Binding("OnlinePaymentCurrencyCode", source: AppSettings.Current));
            currencySpan.SetValue(Span.StyleProperty, resources["TitleLabelStyle"]);
            formattedTotal.Spans.Add(currencySpan);
            totalAmountLabel.FormattedText = formattedTotal;
            totalAmountRow.Children.Add(totalAmountLabel);
            totalLayout.Children.Add(totalAmountRow);

            var amountHintLabel = new Label
            {
                Text = "Amount that you are paying now",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Margin = new Thickness(0, 5, 5, 5)
            };
            amountHintLabel.SetValue(VisualElement.StyleProperty, resources["DescriptionLabelStyle"]);
            amountHintLabel.HorizontalOptions = LayoutOptions.End;
            totalLayout.Children.Add(amountHintLabel);
            totalFrame.Content = totalLayout;
            payNowLayout.Children.Add(totalFrame);

            var payButtonLayout = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(10, 5, 10, 5)
            };
            var payNowButton = new Button { Text = "Pay Now" };
            payNowButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            payNowButton.HorizontalOptions = LayoutOptions.EndAndExpand;
            payNowButton.TextColor = Color.White;
            payNowButton.CornerRadius = 5;
            payNowButton.Margin = new Thickness(0);
            payNowButton.SetValue(VisualElement.StyleProperty, resources["TitleLabelStyle"]);
            payNowButton.HeightRequest = 40;
            payNowButton.Padding = new Thickness(10);
            payNowButton.SetBinding(Button.CommandProperty, "PayNowCommand");
            payButtonLayout.Children.Add(payNowButton);
            payNowLayout.Children.Add(payButtonLayout);
            contentLayout.Children.Add(payNowLayout);
            rootGrid.Children.Add(contentLayout);

            var footerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(footerLayout, 3);
            Grid.SetColumn(footerLayout, 0);
            var footerMenu = new ContentView();
            footerMenu.SetValue(TemplatedView.ControlTemplateProperty, resources["BeamFooterMenuTemplate"]);
            footerMenu.VerticalOptions = LayoutOptions.EndAndExpand;
            footerMenu.HorizontalOptions = LayoutOptions.FillAndExpand;
            footerLayout.Children.Add(footerMenu);
            rootGrid.Children.Add(footerLayout);

            Content = rootGrid;
        }
    }
}
