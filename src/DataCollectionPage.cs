/*
 * Builds the page's layout in code, with a header, a no-data notice, a templated field list and a
 * submit button, all bound to the binding context and app settings.
 */
namespace pelriTia.MobileApp.Views
{
    using System;

    using pelriTia.MobileApp.Behaviours;
    using pelriTia.MobileApp.Helpers;
    using pelriTia.MobileApp.Forms;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Data Collection Page.
    /// </summary>
    /// <seealso cref="ContentPageBase{DataCollectionForm}" />
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {
        private DataCollectionPage dataCollectionPage;

        /// <summary>
        /// The header and the no-data stack both bind NoRecordVisibility, the header through the
        /// reversing converter, so only one of them shows at a time.
        /// </summary>
        private void InitializeComponent()
        {
            dataCollectionPage = this;

            Title = "Safe Area";
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, true);
            SetBinding(NavigationPage.IconColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            var reverseBoolValueConverter = new ReverseBoolValueConverter();
            var visiblityConverter = new VisiblityConverter();
            var converters = new ResourceDictionary();
            converters.Add("QuestionTypeConverter", new QuestionTypeConverter());
            converters.Add("ReverseBoolValueConverter", reverseBoolValueConverter);
            converters.Add("EventToCommandBehavior", new EventToCommandBehavior());
            converters.Add("CheckedChangedConverter", new CheckedChangedConverter());
            converters.Add("RadioChangedConverter", new RadioChangedConverter());
            converters.Add("VisiblityConverter", visiblityConverter);
            converters.Add("AttachmentFileToImageSourceConverter", new AttachmentFileToImageSourceConverter());
            converters.Add("AttachmentFileStatusToSourceConverter", new AttachmentFileStatusToSourceConverter());

            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = Application.Current.Resources["TextColor"] });
            normalState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });

            var checkedState = new VisualState { Name = "IsChecked" };
            checkedState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = new Binding("Settings.ThemeColor", source: AppSettings.Current) });
            checkedState.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(normalState);
            commonStates.States.Add(checkedState);

            var stateGroups = new VisualStateGroupList();
            stateGroups.Add(commonStates);

            var radioButtonStyle = new Style(typeof(RadioButton));
            radioButtonStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });

            var mainStack = new StackLayout();
            Grid.SetRow(mainStack, 1);
            Grid.SetColumn(mainStack, 0);
            mainStack.Resources.Add(radioButtonStyle);
            mainStack.Resources.Add(converters);

            // Form header
            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Style = (Style)Application.Current.Resources["TitleLabelStyle"]
            };
            titleLabel.SetBinding(Label.TextProperty, "ActiveCollectionForm.FormTitle");

            var studentIdSpan = new Span();
            studentIdSpan.SetBinding(Span.TextProperty, "ActiveCollectionForm.StudentId");
            var separatorSpan = new Span { Text = " - " };
            var studentNameSpan = new Span();
            studentNameSpan.SetBinding(Span.TextProperty, "ActiveCollectionForm.StudentName");
            var studentText = new FormattedString();
            studentText.Spans.Add(studentIdSpan);
            studentText.Spans.Add(separatorSpan);
            studentText.Spans.Add(studentNameSpan);

            var studentLabel = new Label
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            studentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ActiveCollectionForm.StudentName", converter: visiblityConverter));
            studentLabel.FormattedText = studentText;

            var headerStack = new StackLayout
            {
                Padding = new Thickness(2d, 2d, 2d, 2d),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerStack.Children.Add(titleLabel);
            headerStack.Children.Add(studentLabel);

            var headerFrame = new Frame
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(18d, 5d, 5d, 5d),
                BorderColor = (Color)Application.Current.Resources["BorderColor"],
                HasShadow = false,
                Content = headerStack
            };

            var validationLabel = new Label
            {
                Margin = new Thickness(10d, 5d, 0d, 5d),
                TextColor = Color.Red
            };
            validationLabel.SetBinding(Label.TextProperty, "ValidationMessage");
            validationLabel.SetBinding(VisualElement.IsVisibleProperty, "IsError");

            var formHeaderStack = new StackLayout
            {
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Start
            };
            formHeaderStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoRecordVisibility", converter: reverseBoolValueConverter));
            formHeaderStack.Children.Add(headerFrame);
            formHeaderStack.Children.Add(validationLabel);
            mainStack.Children.Add(formHeaderStack);

            // No data notice
            var noDataLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
                HorizontalTextAlignment = TextAlignment.Start
            };
            noDataLabel.SetBinding(Label.TextProperty, "NoDataFound");

            var noDataFrame = new Frame
            {
                Padding = new Thickness(10d),
                HasShadow = false,
                CornerRadius = 5f,
                IsClippedToBounds = true,
                BorderColor = (Color)Application.Current.Resources["BorderColor"],
                BackgroundColor = Color.White,
                Content = noDataLabel
            };

            var noDataStack = new StackLayout { Padding = new Thickness(10d, 10d, 10d, 10d) };
            noDataStack.SetBinding(VisualElement.IsVisibleProperty, "NoRecordVisibility");
            noDataStack.Children.Add(noDataFrame);
            mainStack.Children.Add(noDataStack);

            // Form fields
            var fieldsStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = (Color)Application.Current.Resources["ListViewBackgroundColor"]
            };
            fieldsStack.SetBinding(BindableLayout.ItemsSourceProperty, "DataCollectionFieldList");
            BindableLayout.SetItemTemplate(fieldsStack, new DataTemplate(LoadFieldTemplate));

            var fieldsScroll = new ScrollView { Content = fieldsStack };
            mainStack.Children.Add(fieldsScroll);

            // Submit
            var submitButton = new Button
            {
                Text = "Submit",
                CornerRadius = 5,
                TextColor = Color.White,
                Margin = new Thickness(15d, 0d, 15d, 15d),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            submitButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            submitButton.SetBinding(Button.CommandProperty, "SubmitCommand");

            var submitStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand };
            submitStack.Children.Add(submitButton);
            mainStack.Children.Add(submitStack);

            var swipeGesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));

            var contentGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["BorderColor"],
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            contentGrid.GestureRecognizers.Add(swipeGesture);
            contentGrid.Children.Add(mainStack);

            var rootGrid = new Grid();
            rootGrid.Children.Add(contentGrid);

            Content = rootGrid;
        }
    }
}
