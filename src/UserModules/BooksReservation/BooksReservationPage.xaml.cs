/*
 * Builds the books reservation screen in code on top of the XAML-loaded books list, binding every
 * control by property path to the page's BindingContext, except the colour bindings that read
 * AppSettings.Current directly. The constructor loads the XAML, builds the layout, then sets the
 * title and text direction, and the later steps depend on fields the layout step assigns. The XAML
 * list view is detached from its original parent and re-hosted inside a scroll view together with
 * a footer of totals and action buttons. Several panels switch on and off together or in opposite
 * states through the IsReserved and SkipButtonVisibility flags.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.BooksReservation;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.BooksReservation;

public partial class BooksReservationPage : ContentPageBase<BooksReservationForm>
{
    /// <summary>
    /// Refers to the page itself, assigned in InitializeLayout; it serves as the binding source for
    /// the swipe command and is given the language flow direction.
    /// </summary>
    private BooksReservationPage booksReservationPage;
    /// <summary>
    /// Scroll view that hosts the books list and its footer; it stays null until InitializeLayout
    /// runs, so SetLanguageSupport must come after it.
    /// </summary>
    private ScrollView booksListView;

    /// <summary>
    /// Builds the whole layout in code, so InitializeLayout must run first: the later steps use
    /// booksListView and booksReservationPage, which it assigns. The books list (listView, with its
    /// book rows) comes from BooksReservationPage.xaml.
    /// </summary>
    public BooksReservationPage()
    {
        InitializeComponent();
        InitializeLayout();
        SetLabels();
        SetLanguageSupport();
        // Tapping a row only clears the selection, so no row stays highlighted.
        listView.ItemTapped += ListView_ItemTapped;
    }

    /// <summary>
    /// Builds the full visual tree and replaces Content. Paths without an explicit source resolve
    /// against the page's BindingContext, so they take effect once a view model is assigned.
    /// </summary>
    private void InitializeLayout()
    {
        // The same converter instances are passed straight into the bindings below, and are also
        // registered by key on contentGrid for any element inside it that looks them up by name.
        var reverseBoolValueConverter = new ReverseBoolValueConverter();
        var visiblityConverter = new VisiblityConverter();
        var resources = new ResourceDictionary();
        resources.Add("ReverseBoolValueConverter", reverseBoolValueConverter);
        resources.Add("VisiblityConverter", visiblityConverter);

        booksReservationPage = this;
        // The explicit source makes the background follow app settings rather than the view model,
        // so it works even before BindingContext is set.
        this.SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));
        NavigationPage.SetHasNavigationBar(this, false);

        // Two rows: a star row for the page content and an auto row for the footer menu pinned
        // below it.
        var rootGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions = { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
        };

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        // The path goes through the page's BindingContext, so a right swipe anywhere on the root
        // grid runs whichever view model is current when the swipe happens.
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: booksReservationPage));
        rootGrid.GestureRecognizers.Add(swipeGesture);

        // Rows 0 to 3 size to their content (header, messages, student, reserved date), and the
        // star row 4 takes the remaining height for the list area.
        var contentGrid = new Grid
        {
            RowSpacing = 5,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
            Resources = resources
        };

        // Header
        var header = new ContentView
        {
            ControlTemplate = GetResource<ControlTemplate>("BeamHeader"),
            BackgroundColor = Color.White
        };
        contentGrid.Children.Add(header, 0, 0);

        // Messages
        var messageStack = new StackLayout
        {
            Padding = new Thickness(0),
            Margin = new Thickness(10, 10, 10, 0)
        };

        var headerMessageLabel = new Label
        {
            Style = GetResource<Style>("TitleLabelStyle"),
            VerticalTextAlignment = TextAlignment.Center,
            TextType = TextType.Html,
            HorizontalTextAlignment = TextAlignment.Start
        };
        // TextType is Html, so HeaderMessage may carry markup that the label renders.
        headerMessageLabel.SetBinding(Label.TextProperty, "HeaderMessage");
        var headerMessageFrame = new Frame
        {
            Padding = new Thickness(10),
            CornerRadius = 5,
            HasShadow = false,
            IsClippedToBounds = true,
            HeightRequest = 40,
            BorderColor = GetResource<Color>("BorderColor"),
            BackgroundColor = Color.White,
            Content = headerMessageLabel
        };
        messageStack.Children.Add(headerMessageFrame);

        var skippedLabel = new Label
        {
            Text = "Following student has been skipped by you!",
            Style = GetResource<Style>("TitleLabelStyle"),
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
            TextColor = Color.White
        };
        var skippedFrame = new Frame
        {
            Padding = new Thickness(10),
            CornerRadius = 5,
            HasShadow = false,
            IsClippedToBounds = true,
            BorderColor = GetResource<Color>("BorderColor"),
            BackgroundColor = Color.FromRgb(248, 172, 84),
            Content = skippedLabel
        };
        // Inverted flag: this orange notice is shown only when SkipButtonVisibility is false, the
        // opposite of the Skip Student button further down.
        skippedFrame.SetBinding(IsVisibleProperty, new Binding("SkipButtonVisibility", converter: reverseBoolValueConverter));
        messageStack.Children.Add(skippedFrame);
        contentGrid.Children.Add(messageStack, 0, 1);

        // Selected student
        var studentGrid = new Grid
        {
            ColumnSpacing = 12,
            RowSpacing = 0,
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Star } }
        };

        var studentImage = new CachedImage
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.StartAndExpand,
            WidthRequest = 50,
            HeightRequest = 50,
            Aspect = Aspect.AspectFit,
            DownsampleToViewSize = true
        };
        // The image bytes or URL pass through the app-level ImageUrlToSourceConverter, which must
        // exist in Application resources or the converter is null.
        studentImage.SetBinding(CachedImage.SourceProperty, new Binding("SelectedStudentForBooksReservation.ImageData", converter: GetResource<IValueConverter>("ImageUrlToSourceConverter")));
        studentImage.Transformations.Add(new CircleTransformation());
        studentGrid.Children.Add(studentImage, 0, 0);
        // Image and details both span the two rows, so the details stack is centred beside a 50x50
        // circular avatar.
        Grid.SetRowSpan(studentImage, 2);

        var studentDetailsStack = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };

        var studentNameLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = GetResource<Style>("TitleLabelStyle"),
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };
        studentNameLabel.SetBinding(Label.TextProperty, "SelectedStudentForBooksReservation.StudentName");
        studentNameLabel.SetBinding(Label.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        studentDetailsStack.Children.Add(studentNameLabel);

        var studentIdLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = GetResource<Style>("DescriptionLabelStyle"),
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };
        // The format prefixes the value, for example an AlternateId of 1234 shows as "ID:1234".
        studentIdLabel.SetBinding(Label.TextProperty, new Binding("SelectedStudentForBooksReservation.AlternateId", stringFormat: "ID:{0}"));
        studentDetailsStack.Children.Add(studentIdLabel);

        studentGrid.Children.Add(studentDetailsStack, 1, 0);
        Grid.SetRowSpan(studentDetailsStack, 2);

        var studentFrame = new Frame
        {
            Padding = new Thickness(10),
            HasShadow = false,
            IsClippedToBounds = true,
            BorderColor = GetResource<Color>("BorderColor"),
            BackgroundColor = GetResource<Color>("BorderColor"),
            Content = studentGrid
        };
        // Visibility is derived from AlternateId through VisiblityConverter rather than from a
        // boolean flag on the view model.
        studentFrame.SetBinding(IsVisibleProperty, new Binding("SelectedStudentForBooksReservation.AlternateId", converter: visiblityConverter));
        contentGrid.Children.Add(studentFrame, 0, 2);

        // Reserved date
        var reservedStack = new StackLayout();

        var reservedCaptionLabel = new Label
        {
            Text = "Reserved for collection on : ",
            Style = GetResource<Style>("TitleLabelStyle"),
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            TextColor = Color.White
        };
        reservedStack.Children.Add(reservedCaptionLabel);

        var reservedDateLabel = new Label
        {
            Style = GetResource<Style>("TitleLabelStyle"),
            Margin = new Thickness(5, 5, 5, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            TextColor = Color.White
        };
        reservedDateLabel.SetBinding(Label.TextProperty, "SelectedDateTime");
        reservedStack.Children.Add(reservedDateLabel);

        var reservedFrame = new Frame
        {
            Padding = new Thickness(5),
            HasShadow = false,
            IsClippedToBounds = true,
            CornerRadius = 5,
            BorderColor = GetResource<Color>("BorderColor"),
            Margin = new Thickness(15, 5, 15, 0),
            Content = reservedStack
        };
        // Shown only while IsReserved is true; the Skip Student and Select Collection Date groups
        // below use the inverted flag, so they disappear at the same moment this appears.
        reservedFrame.SetBinding(IsVisibleProperty, "IsReserved");
        reservedFrame.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        contentGrid.Children.Add(reservedFrame, 0, 3);

        // No records
        var noRecordStack = new StackLayout
        {
            Padding = new Thickness(0),
            Margin = new Thickness(10, 10, 10, 0)
        };
        // This stack and booksListView are both placed in row 4 of contentGrid, so they occupy the
        // same cell.
        noRecordStack.SetBinding(IsVisibleProperty, "IsNoRecordMsg");

        var noDataLabel = new Label
        {
            Style = GetResource<Style>("DescriptionLabelStyle"),
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start
        };
        noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound", BindingMode.TwoWay));
        var noDataFrame = new Frame
        {
            Padding = new Thickness(10),
            CornerRadius = 5,
            HasShadow = false,
            IsClippedToBounds = true,
            BorderColor = GetResource<Color>("BorderColor"),
            BackgroundColor = Color.White,
            Content = noDataLabel
        };
        noRecordStack.Children.Add(noDataFrame);
        contentGrid.Children.Add(noRecordStack, 0, 4);

        // Books list
        booksListView = new ScrollView
        {
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        var booksGrid = new Grid
        {
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
            ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
        };

        ((StackLayout)listView.Parent).Children.Remove(listView);
        // Uneven rows let each book row size to its own content instead of a fixed row height.
        listView.HasUnevenRows = true;
        listView.Margin = new Thickness(10, 0, 10, 0);
        listView.BackgroundColor = GetResource<Color>("ListViewBackgroundColor");
        listView.SeparatorVisibility = SeparatorVisibility.None;
        // The list's own scroll bar is hidden because the outer ScrollView does the scrolling; the
        // list height is driven by ListViewHeight below.
        listView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        listView.VerticalOptions = LayoutOptions.FillAndExpand;
        // When IsListviewEnabled is false, the rows cannot be tapped or edited.
        listView.SetBinding(IsEnabledProperty, "IsListviewEnabled");
        listView.SetBinding(ListView.ItemsSourceProperty, new Binding("BooksList", BindingMode.TwoWay));
        // The list sits in an Auto row inside a ScrollView, so its height comes from the view
        // model's ListViewHeight rather than from the space available.
        listView.SetBinding(HeightRequestProperty, "ListViewHeight");
        booksGrid.Children.Add(listView, 0, 0);

        // Footer under the list, right-aligned, holding the total, the student buttons and the
        // date and save actions.
        var footerStack = new StackLayout
        {
            Margin = new Thickness(15, 0, 15, 15),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.EndAndExpand
        };

        var totalAmountSpan = new Span();
        // The spans join into one line, for example TotalAmount 12.5 and Currency "USD" give
        // "Total Amount : 12.5 USD".
        totalAmountSpan.SetBinding(Span.TextProperty, new Binding("TotalAmount", stringFormat: "Total Amount : {0}"));
        var currencySpan = new Span();
        currencySpan.SetBinding(Span.TextProperty, "Currency");
        var totalAmountLabel = new Label
        {
            Style = GetResource<Style>("DescriptionLabelStyle"),
            VerticalOptions = LayoutOptions.EndAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(0, 0, 0, 5),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            FormattedText = new FormattedString
            {
                Spans = { totalAmountSpan, new Span { Text = " " }, currencySpan }
            }
        };
        footerStack.Children.Add(totalAmountLabel);

        var studentButtonsStack = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Spacing = 10,
            VerticalOptions = LayoutOptions.EndAndExpand
        };

        var studentChangeButton = new Button
        {
            CornerRadius = 4,
            HeightRequest = 30,
            Padding = new Thickness(5, 0, 5, 0),
            TextColor = Color.White,
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        studentChangeButton.SetBinding(Button.TextProperty, new Binding("StudentChangeButtontext", BindingMode.TwoWay));
        studentChangeButton.SetBinding(IsVisibleProperty, "StudentChangeButtonVisibility");
        studentChangeButton.SetBinding(Button.CommandProperty, "StudentChangeCommand");
        studentChangeButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        studentButtonsStack.Children.Add(studentChangeButton);

        var skipStudentStack = new StackLayout
        {
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        // The button inside also binds to SkipButtonVisibility, so it shows only when IsReserved
        // is false and SkipButtonVisibility is true.
        skipStudentStack.SetBinding(IsVisibleProperty, new Binding("IsReserved", converter: reverseBoolValueConverter));

        var skipStudentButton = new Button
        {
            Text = "Skip Student",
            TextColor = Color.White,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            CornerRadius = 4,
            WidthRequest = 100,
            HeightRequest = 30,
            Padding = new Thickness(5, 0, 5, 0),
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button))
        };
        skipStudentButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        skipStudentButton.SetBinding(Button.CommandProperty, "SkipStudentCommand");
        skipStudentButton.SetBinding(IsVisibleProperty, "SkipButtonVisibility");
        skipStudentStack.Children.Add(skipStudentButton);
        studentButtonsStack.Children.Add(skipStudentStack);
        footerStack.Children.Add(studentButtonsStack);

        var collectionDateStack = new StackLayout
        {
            Margin = new Thickness(0, 10, 0, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        // Like the skip group, the date button needs both IsReserved false and
        // SelectCollectionDateButtonVisibility true to be shown.
        collectionDateStack.SetBinding(IsVisibleProperty, new Binding("IsReserved", converter: reverseBoolValueConverter));

        var collectionDateButton = new Button
        {
            Text = "Select Collection Date",
            TextColor = Color.White,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            CornerRadius = 4,
            WidthRequest = 160,
            HeightRequest = 30,
            Padding = new Thickness(5, 0, 5, 0),
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button))
        };
        collectionDateButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        collectionDateButton.SetBinding(IsVisibleProperty, "SelectCollectionDateButtonVisibility");
        collectionDateButton.SetBinding(Button.CommandProperty, "SelectCollectionDateCommand");
        collectionDateStack.Children.Add(collectionDateButton);
        footerStack.Children.Add(collectionDateStack);

        var saveStack = new StackLayout
        {
            Margin = new Thickness(0, 10, 0, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        // Save & Confirm depends only on SaveAndConfirmVisibility, not on IsReserved.
        saveStack.SetBinding(IsVisibleProperty, "SaveAndConfirmVisibility");

        var saveButton = new Button
        {
            Text = "Save & Confirm",
            TextColor = Color.White,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            CornerRadius = 4,
            WidthRequest = 120,
            HeightRequest = 30,
            Padding = new Thickness(5, 0, 5, 0),
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button))
        };
        saveButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        saveButton.SetBinding(Button.CommandProperty, "SaveAndConfirmClickedCommand");
        saveStack.Children.Add(saveButton);
        footerStack.Children.Add(saveStack);

        booksGrid.Children.Add(footerStack, 0, 1);
        booksListView.Content = booksGrid;
        // Shares row 4 with noRecordStack; being added later, the scroll view is drawn above the
        // no-records message.
        contentGrid.Children.Add(booksListView, 0, 4);

        rootGrid.Children.Add(contentGrid, 0, 0);

        // Footer menu
        var footerMenuStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0),
            HeightRequest = 65
        };
        var footerMenu = new ContentView
        {
            ControlTemplate = GetResource<ControlTemplate>("BeamFooterMenuTemplate"),
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        footerMenuStack.Children.Add(footerMenu);
        rootGrid.Children.Add(footerMenuStack, 0, 1);

        // Replaces any content the XAML set, so only the tree built here is displayed.
        this.Content = rootGrid;
    }

    /// <summary>
    /// Returns null (a colour: the default) when there is no app or the key is missing, or the value has a different type.
    /// </summary>
    private static T GetResource<T>(string key)
    {
        // Only application-level resources are searched, not the page or the dictionary built in
        // InitializeLayout, so every key used above must be defined app-wide.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) && value is T resource)
        {
            return resource;
        }
        return default;
    }

    private void SetLanguageSupport()
    {
        // The direction is set on the page, which children inherit, and again on the list scroll
        // view explicitly.
        this.FlowDirection = ViewModelBase._commonMethods.FlowDirection();
        this.booksReservationPage.FlowDirection = ViewModelBase._commonMethods.FlowDirection();
        this.booksListView.FlowDirection = ViewModelBase._commonMethods.FlowDirection();
    }

    private void SetLabels()
    {
        // The title comes from the localized resources under the Action_BooksReservation_Header
        // key.
        this.Title = Convert.ToString(TextResource.ResourceManager.GetString("Action_BooksReservation_Header"));
    }

    /// <summary>A book's quantity changed: the total follows.</summary>
    private void NoUnderlineEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The null-conditional call skips the update when no view model is bound yet, for example
        // while rows are first populated.
        ViewModel?.UpdateTotalAmount();
    }

    private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // Clearing SelectedItem removes the highlight right after each tap.
        listView.SelectedItem = null;
    }
}
