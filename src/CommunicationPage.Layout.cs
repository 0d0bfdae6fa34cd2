/*
 * Builds the communication page in code, keeps the page and its message list in fields, and
 * registers the page under a name so the message cells can reach it.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class CommunicationPage : ContentPageBase<CommunicationForm>
    {
        CommunicationPage communicationPage;
        SwipeGestureListview beamListview;

        /// <summary>
        /// Builds the page in code: header, student picker, messages or empty notice, footer.
        /// </summary>
        private void InitializeComponent()
        {
            communicationPage = this;
            if (StyleId == null) StyleId = "communicationPage";
            // The message cells find the page by this name, as x:Reference does.
            Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("communicationPage", this);

            var resources = new ResourceDictionary
            {
                { "SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter() },
                { "VisiblityConverter", new VisiblityConverter() },
                { "TitleFontWeightConverter", new TitleFontWeightConverter() },
                { "DateTimeFormatConverter", new DateTimeFormatConverter() },
                { "IntToBoolValueConverter", new IntToBoolValueConverter() },
                { "DateIsTodayConverter", new DateIsTodayConverter() },
                { "TodaysDateTimeConverter", new TodaysDateTimeConverter() },
                { "TruncateSenderNameConverter", new TruncateSenderNameConverter() },
                { "SentMessageStatusToIconConverter", new SentMessageStatusToIconConverter() }
            };

            Title = "Safe Area";
            SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["BorderColor"],
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Margin = new Thickness(0),
                Resources = resources
            };

            var sideMenuSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            sideMenuSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
            mainGrid.GestureRecognizers.Add(sideMenuSwipe);

            var headerView = new ContentView
            {
                ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamHeader"],
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            Grid.SetRow(headerView, 0);
            Grid.SetColumn(headerView, 0);
            mainGrid.Children.Add(headerView);

            var studentSelectionView = new ContentView
            {
                ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamStudentSelection"],
                BackgroundColor = (Color)Application.Current.Resources["BorderColor"],
                Margin = new Thickness(0)
            };
            Grid.SetRow(studentSelectionView, 1);
            Grid.SetColumn(studentSelectionView, 0);
            mainGrid.Children.Add(studentSelectionView);

            var contentStack = new StackLayout { Margin = new Thickness(15, 0, 15, 15) };
            Grid.SetRow(contentStack, 2);
            Grid.SetColumn(contentStack, 0);

            var parentStack = new StackLayout { Padding = new Thickness(0) };
            parentStack.SetBinding(IsVisibleProperty, new Binding("IsNoMessage"));

            var frameDesc = new Frame
            {
                Padding = new Thickness(5, 0, 5, 5),
                HasShadow = false,
                CornerRadius = 5f,
                IsClippedToBounds = true,
                BorderColor = (Color)Application.Current.Resources["BorderColor"],
                BackgroundColor = Color.White
            };

            var lblDescription = new Label();
            lblDescription.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
            lblDescription.Style = (Style)Application.Current.Resources["DescriptionLabelStyle"];
            lblDescription.VerticalTextAlignment = TextAlignment.Center;
            lblDescription.HorizontalTextAlignment = TextAlignment.Start;

            frameDesc.Content = lblDescription;
            parentStack.Children.Add(frameDesc);
            contentStack.Children.Add(parentStack);

            var messageListview = new SwipeGestureListview();
            beamListview = messageListview;
            if (messageListview.StyleId == null) messageListview.StyleId = "beamListview";
            messageListview.SetBinding(ListView.ItemsSourceProperty, new Binding("BindableCommunicationMessageList", BindingMode.TwoWay));
            messageListview.HasUnevenRows = true;
            messageListview.VerticalOptions = LayoutOptions.FillAndExpand;
            messageListview.SeparatorVisibility = SeparatorVisibility.None;
            messageListview.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedMessage", BindingMode.TwoWay));
            messageListview.BackgroundColor = Color.Transparent;
            messageListview.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

            var messageTemplate = new DataTemplate();
            var messageTemplateLoader = new MessageTemplateLoader
            {
                parentValues = new object[] { messageTemplate, messageListview, contentStack, mainGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)messageTemplate).LoadTemplate = messageTemplateLoader.LoadDataTemplate;
            messageListview.ItemTemplate = messageTemplate;

            var itemSelectedBehavior = new EventToCommandBehavior();
            itemSelectedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemSelected");
            itemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ListTappedCommand"));
            itemSelectedBehavior.Converter = (IValueConverter)resources["SelectedItemConverter"];
            messageListview.Behaviors.Add(itemSelectedBehavior);

            contentStack.Children.Add(messageListview);
            mainGrid.Children.Add(contentStack);

            var footerStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0)
            };
            Grid.SetRow(footerStack, 3);
            Grid.SetColumn(footerStack, 0);

            var addButton = new Button
            {
                ImageSource = "plus_icon.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 20, 10),
                HeightRequest = 50d,
                WidthRequest = 50d,
                CornerRadius = 25
            };
            addButton.SetBinding(Button.CommandProperty, new Binding("ComposeMessageCommand"));
            AbsoluteLayout.SetLayoutFlags(addButton, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(addButton, new Rectangle(1, 1, 50, 50));
            addButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            footerStack.Children.Add(addButton);

            var footerMenuView = new ContentView
            {
                ControlTemplate = (ControlTemplate)Application.Current.Resources["BeamFooterMenuTemplate"],
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            footerStack.Children.Add(footerMenuView);
            mainGrid.Children.Add(footerStack);

            Content = mainGrid;
        }
    }
}
