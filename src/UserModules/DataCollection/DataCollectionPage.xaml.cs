/*
 * Builds the data collection page in code: a form header, validation text, an empty-list notice, a
 * templated field list and a Submit button.
 */
using CommunityToolkit.Maui.Core.Extensions;
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.UserModules.ProgressNoteForm;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace pelriTia.MobileApp.Views.UserModules.DataCollection;

public partial class DataCollectionPage
{
    /// <summary>
    /// The header and the empty-list notice share NoRecordVisibility; ReverseBoolValueConverter
    /// shows the header only when the notice is hidden.
    /// </summary>
    private void InitializeComponent()
    {
        var appResources = Application.Current.Resources;

        dataCollectionPage = this;

        NavigationPage.SetHasNavigationBar(this, true);
        SetBinding(NavigationPage.IconColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

        var rootGrid = new Grid();

        var mainGrid = new Grid
        {
            BackgroundColor = (Color)appResources["BorderColor"],
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star)),
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star)),
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
        swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
        mainGrid.GestureRecognizers.Add(swipeGesture);

        var contentStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        Grid.SetRow(contentStack, 1);
        Grid.SetColumn(contentStack, 0);

        var radioButtonStyle = new Style(typeof(RadioButton));
        var commonStates = new VisualStateGroup { Name = "CommonStates" };
        var normalState = new VisualState { Name = "Normal" };
        normalState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = appResources["TextColor"] });
        normalState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
        commonStates.States.Add(normalState);
        var checkedState = new VisualState { Name = "IsChecked" };
        checkedState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = new Binding("Settings.ThemeColor", source: AppSettings.Current) });
        checkedState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
        commonStates.States.Add(checkedState);
        var stateGroups = new VisualStateGroupList { commonStates };
        radioButtonStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });

        var converters = new ResourceDictionary
        {
            { "QuestionTypeConverter", new QuestionTypeConverter() },
            { "ReverseBoolValueConverter", new ReverseBoolValueConverter() },
            { "VisiblityConverter", new VisiblityConverter() },
            { "AttachmentFileToImageSourceConverter", new AttachmentFileToImageSourceConverter() },
            { "AttachmentFileStatusToSourceConverter", new AttachmentFileStatusToSourceConverter() }
        };
        contentStack.Resources.Add(radioButtonStyle);
        contentStack.Resources.Add(converters);

        var headerStack = new StackLayout
        {
            Spacing = 0,
            Margin = new Thickness(0, 5, 0, 0),
            VerticalOptions = LayoutOptions.Start
        };
        headerStack.SetBinding(IsVisibleProperty, new Binding("NoRecordVisibility", converter: (IValueConverter)converters["ReverseBoolValueConverter"]));

        var headerFrame = new Frame
        {
            BackgroundColor = Colors.White,
            Padding = new Thickness(18, 5, 5, 5),
            BorderColor = (Color)appResources["BorderColor"],
            HasShadow = false
        };

        var headerContent = new StackLayout
        {
            Padding = new Thickness(2),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };

        var formTitleLabel = new Label
        {
            FontSize = 16,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.EndAndExpand,
            Style = (Style)appResources["TitleLabelStyle"]
        };
        formTitleLabel.SetBinding(Label.TextProperty, new Binding("ActiveCollectionForm.FormTitle"));
        headerContent.Children.Add(formTitleLabel);

        var studentLabel = new Label
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0, 5, 0, 0),
            Style = (Style)appResources["TitleLabelStyle"],
            HorizontalOptions = LayoutOptions.FillAndExpand,
            FontSize = 16
        };
        studentLabel.SetBinding(IsVisibleProperty, new Binding("ActiveCollectionForm.StudentName", converter: (IValueConverter)converters["VisiblityConverter"]));
        var studentText = new FormattedString();
        var studentIdSpan = new Span();
        studentIdSpan.SetBinding(Span.TextProperty, new Binding("ActiveCollectionForm.StudentId"));
        studentText.Spans.Add(studentIdSpan);
        studentText.Spans.Add(new Span { Text = " - " });
        var studentNameSpan = new Span();
        studentNameSpan.SetBinding(Span.TextProperty, new Binding("ActiveCollectionForm.StudentName"));
        studentText.Spans.Add(studentNameSpan);
        studentLabel.FormattedText = studentText;
        headerContent.Children.Add(studentLabel);

        headerFrame.Content = headerContent;
        headerStack.Children.Add(headerFrame);

        var validationLabel = new Label
        {
            Margin = new Thickness(10, 5, 0, 5),
            TextColor = Colors.Red
        };
        validationLabel.SetBinding(Label.TextProperty, new Binding("ValidationMessage"));
        validationLabel.SetBinding(IsVisibleProperty, new Binding("IsError"));
        headerStack.Children.Add(validationLabel);

        contentStack.Children.Add(headerStack);

        var noRecordStack = new StackLayout { Padding = new Thickness(10) };
        noRecordStack.SetBinding(IsVisibleProperty, new Binding("NoRecordVisibility"));

        var noRecordFrame = new Frame
        {
            Padding = new Thickness(10),
            HasShadow = false,
            CornerRadius = 5,
            IsClippedToBounds = true,
            BorderColor = (Color)appResources["BorderColor"],
            BackgroundColor = Colors.White
        };

        var noDataLabel = new Label
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Style = (Style)appResources["DescriptionLabelStyle"],
            HorizontalTextAlignment = TextAlignment.Start
        };
        noDataLabel.SetBinding(Label.TextProperty, new Binding("NoDataFound"));

        noRecordFrame.Content = noDataLabel;
        noRecordStack.Children.Add(noRecordFrame);
        contentStack.Children.Add(noRecordStack);

        var fieldScrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand };

        var fieldList = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = (Color)appResources["ListViewBackgroundColor"]
        };
        fieldList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("DataCollectionFieldList"));
        BindableLayout.SetItemTemplate(fieldList, new DataTemplate(LoadDataTemplate));

        fieldScrollView.Content = fieldList;
        contentStack.Children.Add(fieldScrollView);

        var submitStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand };

        var submitButton = new Button
        {
            Text = "Submit",
            CornerRadius = 5,
            TextColor = Colors.White,
            Margin = new Thickness(15, 0, 15, 15),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        submitButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
        submitButton.SetBinding(Button.CommandProperty, new Binding("SubmitCommand"));

        submitStack.Children.Add(submitButton);
        contentStack.Children.Add(submitStack);

        mainGrid.Children.Add(contentStack);
        rootGrid.Children.Add(mainGrid);

        Content = rootGrid;
    }
}
