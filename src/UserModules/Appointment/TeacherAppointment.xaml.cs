/*
 * Builds a teacher appointment screen entirely in code and binds every control to a
 * TeacherAppointmentViewModel. The constructor builds the view tree, makes the view model the
 * binding context, hands it a side-menu callback and asks it to load appointment results. Two tab
 * buttons drive view model flags that show either the curriculum list or the appointment list.
 * Item selections in both lists become view model commands through EventToCommandBehavior.
 */
using System;
using CommunityToolkit.Maui.Behaviors;
using pelriTia.Portal.ViewModels;
using pelriTia.Portal.ViewModels.ModuleSelectionViewModel;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;

namespace pelriTia.MobileApp.Views.UserModules.Appointment;

public partial class TeacherAppointment : ContentPage
{
    TeacherAppointmentViewModel appointmentViewModel;

    /// <summary>
    /// Holds the page itself so the swipe binding can reach the command through the page's
    /// BindingContext.
    /// </summary>
    TeacherAppointment teacherAppointmentPage;
    /// <summary>
    /// Kept as a field; its own BindingContext is the source for the comment command binding.
    /// </summary>
    ListView beamListview;

    public TeacherAppointment()
    {
        // Bindings created here without a source resolve once BindingContext is assigned below.
        InitializeComponent();

        appointmentViewModel = new TeacherAppointmentViewModel();

        BindingContext = appointmentViewModel;

        // Lets the view model call back into the page to toggle the side menu.
        appointmentViewModel.SideMenuClickedAction = SideMenuClicked;
        appointmentViewModel.GetAppointmentResult();
    }

    private void InitializeComponent()
    {
        teacherAppointmentPage = this;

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
        mainGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("BorderColor"));
        mainGrid.Resources.Add("SelectedItemConverter", new SelectedItemEventArgsToSelectedItemConverter());
        mainGrid.Resources.Add("ReverseBoolValueConverter", new ReverseBoolValueConverter());
        mainGrid.Resources.Add("visiblityConverter", new VisiblityConverter());
        mainGrid.Resources.Add("BooleanToFontWeightConverter", new BooleanToFontWeightConverter());

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: teacherAppointmentPage));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var headerView = new ContentView
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            BackgroundColor = Colors.White
        };
        headerView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamHeader"));
        Grid.SetRow(headerView, 0);
        Grid.SetColumn(headerView, 0);
        mainGrid.Children.Add(headerView);

        var studentSelectionView = new ContentView { Margin = new Thickness(0, 0, 0, 0) };
        studentSelectionView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamStudentSelection"));
        studentSelectionView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("BorderColor"));
        Grid.SetRow(studentSelectionView, 1);
        Grid.SetColumn(studentSelectionView, 0);
        mainGrid.Children.Add(studentSelectionView);

        var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetRow(contentLayout, 2);
        Grid.SetColumn(contentLayout, 0);

        var tabsLayout = new StackLayout { Margin = new Thickness(5, 0, 5, 0) };
        var tabsGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            ColumnSpacing = 0
        };
        tabsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
        tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        var bookTabLayout = new StackLayout { Spacing = 0 };
        Grid.SetColumn(bookTabLayout, 0);
        var bookAppointmentButton = CreateTabButton("Book for Appointment", "BookAppointmentTabbedCommand", "BookAppointmentButtonOpacity");
        bookTabLayout.Children.Add(bookAppointmentButton);
        tabsGrid.Children.Add(bookTabLayout);

        var listTabLayout = new StackLayout { Spacing = 0 };
        Grid.SetColumn(listTabLayout, 1);
        var appointmentListButton = CreateTabButton("Appointment List", "AppointmentListTabbedCommand", "AppointmentListButtonOpacity");
        listTabLayout.Children.Add(appointmentListButton);
        tabsGrid.Children.Add(listTabLayout);

        tabsLayout.Children.Add(tabsGrid);
        contentLayout.Children.Add(tabsLayout);

        var bookAppointmentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        bookAppointmentLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBookAppointmentVisible"));
        var bookAppointmentInner = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        bookAppointmentInner.Children.Add(CreateNoDataLayout("NoAppointmentDataExist"));

        var curriculumListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            Margin = new Thickness(0, 15, 0, 0),
            VerticalOptions = LayoutOptions.FillAndExpand,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never
        };
        curriculumListView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
        curriculumListView.SetBinding(ListView.ItemsSourceProperty, new Binding("TeacherCurriculumList", BindingMode.TwoWay));
        curriculumListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedTeacherCurriculum", BindingMode.TwoWay));
        curriculumListView.ItemTemplate = new DataTemplate(LoadCurriculumItemTemplate);
        var curriculumSelectedBehavior = new EventToCommandBehavior { EventName = "ItemSelected" };
        curriculumSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ListTappedCommand"));
        curriculumSelectedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("SelectedTeacherCurriculum"));
        curriculumListView.Behaviors.Add(curriculumSelectedBehavior);
        bookAppointmentInner.Children.Add(curriculumListView);

        bookAppointmentLayout.Children.Add(bookAppointmentInner);
        contentLayout.Children.Add(bookAppointmentLayout);

        var appointmentListLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        appointmentListLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAppointmentListVisible"));
        var appointmentListInner = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        appointmentListInner.Children.Add(CreateNoDataLayout("NoTeacherAppointmentExist"));

        beamListview = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
        {
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        beamListview.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("ListViewBackgroundColor"));
        beamListview.SetBinding(ListView.ItemsSourceProperty, new Binding("TeacherAppointmentList", BindingMode.TwoWay));
        beamListview.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedTeacherAppointment", BindingMode.TwoWay));
        beamListview.ItemTemplate = new DataTemplate(LoadAppointmentItemTemplate);
        var appointmentSelectedBehavior = new EventToCommandBehavior { EventName = "ItemSelected" };
        appointmentSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.CommentClickCommand", source: beamListview));
        appointmentSelectedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("SelectedTeacherAppointment"));
        beamListview.Behaviors.Add(appointmentSelectedBehavior);
        appointmentListInner.Children.Add(beamListview);

        appointmentListLayout.Children.Add(appointmentListInner);
        contentLayout.Children.Add(appointmentListLayout);
        mainGrid.Children.Add(contentLayout);

        var footerLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0, 0, 0, 0)
        };
        Grid.SetRow(footerLayout, 3);
        Grid.SetColumn(footerLayout, 0);
        var footerView = new ContentView
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        footerView.SetValue(TemplatedView.ControlTemplateProperty, GetStaticResource("BeamFooterMenuTemplate"));
        footerLayout.Children.Add(footerView);
        mainGrid.Children.Add(footerLayout);

        Content = mainGrid;
    }

    /// <summary>
    /// The selected tab is shown through the opacity value bound from the view model, while the
    /// text color follows the theme setting.
    /// </summary>
    private static Button CreateTabButton(string text, string commandPath, string opacityPath)
    {
        var button = new Button
        {
            Text = text,
            FontSize = 16,
            BackgroundColor = Colors.White,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 0,
            Margin = new Thickness(0, 10, 0, 0),
            HeightRequest = 40,
            Padding = new Thickness(0)
        };
        button.SetBinding(Button.TextColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        button.SetBinding(VisualElement.OpacityProperty, new Binding(opacityPath));
        return button;
    }

    /// <summary>
    /// Both no-data panels share the NoDataFound text and differ only in the visibility flag they
    /// bind.
    /// </summary>
    private static StackLayout CreateNoDataLayout(string visibilityPath)
    {
        var noDataLayout = new StackLayout { Padding = new Thickness(15, 10, 15, 0) };
        noDataLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));

        var noDataFrame = new Frame
        {
            Padding = new Thickness(5, 5, 5, 5),
            HasShadow = false,
            CornerRadius = 5,
            IsClippedToBounds = true,
            BackgroundColor = Colors.White
        };
        noDataFrame.SetValue(Frame.BorderColorProperty, GetStaticResource("BorderColor"));

        var noDataLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start
        };
        noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));
        noDataLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("DescriptionLabelStyle"));

        noDataFrame.Content = noDataLabel;
        noDataLayout.Children.Add(noDataFrame);
        return noDataLayout;
    }

    /// <summary>
    /// Returns null when there is no current application or the key is not in its resources.
    /// </summary>
    private static object GetStaticResource(string key)
    {
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
            return value;
        return null;
    }

    private void SideMenuClicked()
    {
        try
        {
            // Outside a TabbedPage parent the side menu is left as it is.
            if (Parent is TabbedPage TappedPage)
            {
                TappedPage?.SendBackButtonPressed();

                if (AppShell.sideMenu.IsPresented)
                {
                    AppShell.sideMenu.IsPresented = false;
                    System.Diagnostics.Debug.WriteLine("SideMenu Hide");
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("SideMenu Show");
                    AppShell.sideMenu.IsPresented = true;
                }
            }
        }
        catch (Exception ae)
        {
            // Errors are logged and swallowed, so a failed toggle leaves the menu state unchanged.
            System.Diagnostics.Debug.WriteLine(ae.Message);
            pelriTia.Common.Framework.ExceptionLogging.SendErrorToText(ae);
        }
    }
}
