/*
 * Builds the survey page in code: a header, scrolling survey details or a no-records message, a
 * bound question list, and a submit footer.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Behaviours.Individual;
using pelriTia.MobileApp.Forms;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.Survey
{
    public partial class SurveyPage : ContentPage
    {
        /// <summary>
        /// The attribute tells nullable analysis that surveyPage is assigned once this method
        /// returns.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.MemberNotNull("surveyPage")]
        private void InitializeComponent()
        {
            NameScope pageScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
            NameScope.SetNameScope(this, pageScope);
            ((INameScope)pageScope).RegisterName("surveyPage", this);
            if (this.StyleId == null)
                this.StyleId = "surveyPage";
            this.surveyPage = this;

            ResourceDictionary appResources = Application.Current.Resources;

            var questionTypeConverter = new QuestionTypeConverter();
            var reverseBoolValueConverter = new ReverseBoolValueConverter();
            var visiblityConverter = new VisiblityConverter();
            var converters = new ResourceDictionary
            {
                { "QuestionTypeConverter", questionTypeConverter },
                { "ReverseBoolValueConverter", reverseBoolValueConverter },
                { "VisiblityConverter", visiblityConverter }
            };

            SwipeGestureRecognizer CreateMenuSwipe()
            {
                var swipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
                swipe.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("BindingContext.SideMenuClickCommand", source: this));
                return swipe;
            }

            NavigationPage.SetHasNavigationBar(this, false);
            this.SetBinding(BackgroundColorProperty, new Binding("Settings.BgColor", source: AppSettings.Current));

            var rootGrid = new Grid();
            rootGrid.GestureRecognizers.Add(CreateMenuSwipe());

            var layoutGrid = new Grid
            {
                BackgroundColor = (Color)appResources["BorderColor"],
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star))
            };
            layoutGrid.GestureRecognizers.Add(CreateMenuSwipe());

            var header = new ContentView
            {
                ControlTemplate = (ControlTemplate)appResources["BeamHeader"],
                BackgroundColor = Colors.White
            };
            Grid.SetRow(header, 0);
            Grid.SetColumn(header, 0);
            layoutGrid.Children.Add(header);

            var scrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 0);

            var content = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var normalState = new VisualState { Name = "Normal1" };
            normalState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = appResources["TextColor"] });
            normalState.Setters.Add(new Setter { Property = OpacityProperty, Value = 1d });
            var checkedState = new VisualState { Name = "IsChecked" };
            checkedState.Setters.Add(new Setter { Property = RadioButton.TextColorProperty, Value = new Binding("Settings.ThemeColor", source: AppSettings.Current) });
            checkedState.Setters.Add(new Setter { Property = OpacityProperty, Value = 1d });
            var commonStates = new VisualStateGroup { Name = "CommonStates1" };
            commonStates.States.Add(normalState);
            commonStates.States.Add(checkedState);
            var visualStateGroups = new VisualStateGroupList { commonStates };
            var radioButtonStyle = new Style(typeof(RadioButton));
            radioButtonStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });

            var styleScope = new NameScope();
            var visualStateScope = new NameScope();
            ((INameScope)visualStateScope).RegisterName("CommonStates1", commonStates);
            ((INameScope)visualStateScope).RegisterName("Normal1", normalState);
            ((INameScope)visualStateScope).RegisterName("IsChecked", checkedState);

            content.Resources.Add(radioButtonStyle);
            content.Resources.Add(converters);
            content.GestureRecognizers.Add(CreateMenuSwipe());

            // Survey details
            var surveyDetails = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Start
            };
            surveyDetails.SetBinding(IsVisibleProperty, new Binding("NoRecordVisibility", converter: reverseBoolValueConverter));

            var surveyFrame = new Frame
            {
                BackgroundColor = Colors.White,
                Padding = new Thickness(18, 5, 5, 5),
                BorderColor = (Color)appResources["BorderColor"],
                HasShadow = false
            };

            var surveyInfo = new StackLayout
            {
                Padding = new Thickness(2, 2, 2, 2),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var surveyNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                Style = (Style)appResources["TitleLabelStyle"]
            };
            surveyNameLabel.SetBinding(Label.TextProperty, "FirstSurvey.SurveyName");
            surveyInfo.Children.Add(surveyNameLabel);

            var surveyDescriptionLabel = new Label
            {
                TextType = TextType.Html,
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)appResources["DescriptionLabelStyle"],
                TextColor = (Color)appResources["LightGrayColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            surveyDescriptionLabel.SetBinding(Label.TextProperty, "FirstSurvey.SurveyDescription");
            surveyInfo.Children.Add(surveyDescriptionLabel);

            var studentLabel = new Label
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Style = (Style)appResources["TitleLabelStyle"],
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            studentLabel.SetBinding(IsVisibleProperty, new Binding("UserSurvey.StudentName", converter: visiblityConverter));

            var studentIdSpan = new Span { Style = (Style)appResources["TitleLabelStyle"] };
            studentIdSpan.SetBinding(Span.TextProperty, "UserSurvey.StudentId");
            var separatorSpan = new Span { Text = " - ", Style = (Style)appResources["TitleLabelStyle"] };
            var studentNameSpan = new Span { Style = (Style)appResources["TitleLabelStyle"] };
            studentNameSpan.SetBinding(Span.TextProperty, "UserSurvey.StudentName");

            var studentText = new FormattedString();
            studentText.Spans.Add(studentIdSpan);
            studentText.Spans.Add(separatorSpan);
            studentText.Spans.Add(studentNameSpan);
            studentLabel.FormattedText = studentText;
            surveyInfo.Children.Add(studentLabel);

            surveyFrame.Content = surveyInfo;
            surveyDetails.Children.Add(surveyFrame);

            var validationLabel = new Label
            {
                Margin = new Thickness(10, 5, 0, 5),
                TextColor = Colors.Red
            };
            validationLabel.SetBinding(Label.TextProperty, "ValidationMessage");
            validationLabel.SetBinding(IsVisibleProperty, "IsError");
            surveyDetails.Children.Add(validationLabel);

            content.Children.Add(surveyDetails);

            // No records
            var noRecordLayout = new StackLayout { Padding = new Thickness(10, 10, 10, 10) };
            noRecordLayout.SetBinding(IsVisibleProperty, "NoRecordVisibility");

            var noRecordFrame = new Frame
            {
                Padding = new Thickness(10),
                HasShadow = false,
                CornerRadius = 5f,
                IsClippedToBounds = true,
                BorderColor = (Color)appResources["BorderColor"],
                BackgroundColor = Colors.White
            };

            var noRecordLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)appResources["DescriptionLabelStyle"],
                HorizontalTextAlignment = TextAlignment.Start
            };
            noRecordLabel.SetBinding(Label.TextProperty, "NoDataFound");

            noRecordFrame.Content = noRecordLabel;
            noRecordLayout.Children.Add(noRecordFrame);
            content.Children.Add(noRecordLayout);

            // Survey questions
            var surveyList = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = (Color)appResources["ListViewBackgroundColor"]
            };
            surveyList.SetBinding(BindableLayout.ItemsSourceProperty, "UserSurveyList");

            var itemTemplate = new DataTemplate();
            var itemTemplateLoader = new cq();
            itemTemplateLoader._scope0 = pageScope; itemTemplateLoader._scope1 = pageScope; itemTemplateLoader._scope2 = pageScope; itemTemplateLoader._scope3 = pageScope; itemTemplateLoader._scope4 = pageScope; itemTemplateLoader._scope5 = pageScope; itemTemplateLoader._scope6 = pageScope; itemTemplateLoader._scope7 = pageScope; itemTemplateLoader._scope8 = pageScope; itemTemplateLoader._scope9 = pageScope;
            itemTemplateLoader._scope10 = pageScope; itemTemplateLoader._scope11 = pageScope; itemTemplateLoader._scope12 = pageScope; itemTemplateLoader._scope13 = pageScope; itemTemplateLoader._scope14 = pageScope; itemTemplateLoader._scope15 = pageScope; itemTemplateLoader._scope16 = pageScope; itemTemplateLoader._scope17 = pageScope; itemTemplateLoader._scope18 = pageScope; itemTemplateLoader._scope19 = pageScope;
            itemTemplateLoader._scope20 = pageScope; itemTemplateLoader._scope21 = pageScope; itemTemplateLoader._scope22 = pageScope; itemTemplateLoader._scope23 = pageScope; itemTemplateLoader._scope24 = pageScope; itemTemplateLoader._scope25 = pageScope; itemTemplateLoader._scope26 = pageScope; itemTemplateLoader._scope27 = pageScope; itemTemplateLoader._scope28 = pageScope; itemTemplateLoader._scope29 = pageScope;
            itemTemplateLoader._scope30 = pageScope; itemTemplateLoader._scope31 = pageScope; itemTemplateLoader._scope32 = pageScope; itemTemplateLoader._scope33 = pageScope; itemTemplateLoader._scope34 = pageScope; itemTemplateLoader._scope35 = pageScope; itemTemplateLoader._scope36 = pageScope; itemTemplateLoader._scope37 = pageScope; itemTemplateLoader._scope38 = pageScope;
            itemTemplateLoader._scope39 = styleScope; itemTemplateLoader._scope40 = styleScope; itemTemplateLoader._scope41 = styleScope;
            itemTemplateLoader._scope42 = visualStateScope; itemTemplateLoader._scope43 = visualStateScope; itemTemplateLoader._scope44 = visualStateScope; itemTemplateLoader._scope45 = visualStateScope; itemTemplateLoader._scope46 = visualStateScope; itemTemplateLoader._scope47 = visualStateScope; itemTemplateLoader._scope48 = visualStateScope; itemTemplateLoader._scope49 = visualStateScope; itemTemplateLoader._scope50 = visualStateScope; itemTemplateLoader._scope51 = visualStateScope;
            itemTemplateLoader._scope52 = visualStateScope; itemTemplateLoader._scope53 = visualStateScope; itemTemplateLoader._scope54 = visualStateScope; itemTemplateLoader._scope55 = visualStateScope; itemTemplateLoader._scope56 = visualStateScope; itemTemplateLoader._scope57 = visualStateScope; itemTemplateLoader._scope58 = visualStateScope; itemTemplateLoader._scope59 = visualStateScope; itemTemplateLoader._scope60 = visualStateScope; itemTemplateLoader._scope61 = visualStateScope;
            itemTemplateLoader._scope62 = visualStateScope; itemTemplateLoader._scope63 = visualStateScope; itemTemplateLoader._scope64 = visualStateScope;
            itemTemplateLoader._scope65 = pageScope; itemTemplateLoader._scope66 = pageScope; itemTemplateLoader._scope67 = pageScope; itemTemplateLoader._scope68 = pageScope; itemTemplateLoader._scope69 = pageScope; itemTemplateLoader._scope70 = pageScope; itemTemplateLoader._scope71 = pageScope; itemTemplateLoader._scope72 = pageScope; itemTemplateLoader._scope73 = pageScope; itemTemplateLoader._scope74 = pageScope;
            itemTemplateLoader._scope75 = pageScope; itemTemplateLoader._scope76 = pageScope; itemTemplateLoader._scope77 = pageScope; itemTemplateLoader._scope78 = pageScope; itemTemplateLoader._scope79 = pageScope; itemTemplateLoader._scope80 = pageScope; itemTemplateLoader._scope81 = pageScope; itemTemplateLoader._scope82 = pageScope; itemTemplateLoader._scope83 = pageScope; itemTemplateLoader._scope84 = pageScope;
            itemTemplateLoader._scope85 = pageScope; itemTemplateLoader._scope86 = pageScope; itemTemplateLoader._scope87 = pageScope; itemTemplateLoader._scope88 = pageScope; itemTemplateLoader._scope89 = pageScope; itemTemplateLoader._scope90 = pageScope; itemTemplateLoader._scope91 = pageScope; itemTemplateLoader._scope92 = pageScope; itemTemplateLoader._scope93 = pageScope; itemTemplateLoader._scope94 = pageScope;
            itemTemplateLoader._scope95 = pageScope; itemTemplateLoader._scope96 = pageScope; itemTemplateLoader._scope97 = pageScope; itemTemplateLoader._scope98 = pageScope; itemTemplateLoader._scope99 = pageScope; itemTemplateLoader._scope100 = pageScope; itemTemplateLoader._scope101 = pageScope; itemTemplateLoader._scope102 = pageScope; itemTemplateLoader._scope103 = pageScope; itemTemplateLoader._scope104 = pageScope;
            itemTemplateLoader._scope105 = pageScope; itemTemplateLoader._scope106 = pageScope; itemTemplateLoader._scope107 = pageScope; itemTemplateLoader._scope108 = pageScope; itemTemplateLoader._scope109 = pageScope; itemTemplateLoader._scope110 = pageScope; itemTemplateLoader._scope111 = pageScope; itemTemplateLoader._scope112 = pageScope; itemTemplateLoader._scope113 = pageScope; itemTemplateLoader._scope114 = pageScope;
            itemTemplateLoader._scope115 = pageScope; itemTemplateLoader._scope116 = pageScope; itemTemplateLoader._scope117 = pageScope; itemTemplateLoader._scope118 = pageScope; itemTemplateLoader._scope119 = pageScope; itemTemplateLoader._scope120 = pageScope; itemTemplateLoader._scope121 = pageScope; itemTemplateLoader._scope122 = pageScope; itemTemplateLoader._scope123 = pageScope; itemTemplateLoader._scope124 = pageScope;
            itemTemplateLoader._scope125 = pageScope; itemTemplateLoader._scope126 = pageScope; itemTemplateLoader._scope127 = pageScope; itemTemplateLoader._scope128 = pageScope; itemTemplateLoader._scope129 = pageScope; itemTemplateLoader._scope130 = pageScope; itemTemplateLoader._scope131 = pageScope; itemTemplateLoader._scope132 = pageScope; itemTemplateLoader._scope133 = pageScope; itemTemplateLoader._scope134 = pageScope;
            itemTemplateLoader._scope135 = pageScope; itemTemplateLoader._scope136 = pageScope; itemTemplateLoader._scope137 = pageScope; itemTemplateLoader._scope138 = pageScope; itemTemplateLoader._scope139 = pageScope; itemTemplateLoader._scope140 = pageScope; itemTemplateLoader._scope141 = pageScope; itemTemplateLoader._scope142 = pageScope; itemTemplateLoader._scope143 = pageScope; itemTemplateLoader._scope144 = pageScope;
            itemTemplateLoader._scope145 = pageScope; itemTemplateLoader._scope146 = pageScope; itemTemplateLoader._scope147 = pageScope; itemTemplateLoader._scope148 = pageScope; itemTemplateLoader._scope149 = pageScope; itemTemplateLoader._scope150 = pageScope; itemTemplateLoader._scope151 = pageScope; itemTemplateLoader._scope152 = pageScope; itemTemplateLoader._scope153 = pageScope; itemTemplateLoader._scope154 = pageScope;
            itemTemplateLoader._scope155 = pageScope; itemTemplateLoader._scope156 = pageScope; itemTemplateLoader._scope157 = pageScope; itemTemplateLoader._scope158 = pageScope; itemTemplateLoader._scope159 = pageScope; itemTemplateLoader._scope160 = pageScope; itemTemplateLoader._scope161 = pageScope; itemTemplateLoader._scope162 = pageScope; itemTemplateLoader._scope163 = pageScope; itemTemplateLoader._scope164 = pageScope;
            itemTemplateLoader._scope165 = pageScope; itemTemplateLoader._scope166 = pageScope; itemTemplateLoader._scope167 = pageScope; itemTemplateLoader._scope168 = pageScope; itemTemplateLoader._scope169 = pageScope; itemTemplateLoader._scope170 = pageScope; itemTemplateLoader._scope171 = pageScope; itemTemplateLoader._scope172 = pageScope; itemTemplateLoader._scope173 = pageScope; itemTemplateLoader._scope174 = pageScope;
            itemTemplateLoader._scope175 = pageScope; itemTemplateLoader._scope176 = pageScope; itemTemplateLoader._scope177 = pageScope; itemTemplateLoader._scope178 = pageScope; itemTemplateLoader._scope179 = pageScope; itemTemplateLoader._scope180 = pageScope; itemTemplateLoader._scope181 = pageScope; itemTemplateLoader._scope182 = pageScope; itemTemplateLoader._scope183 = pageScope; itemTemplateLoader._scope184 = pageScope;
            itemTemplateLoader._scope185 = pageScope; itemTemplateLoader._scope186 = pageScope; itemTemplateLoader._scope187 = pageScope; itemTemplateLoader._scope188 = pageScope; itemTemplateLoader._scope189 = pageScope; itemTemplateLoader._scope190 = pageScope; itemTemplateLoader._scope191 = pageScope; itemTemplateLoader._scope192 = pageScope; itemTemplateLoader._scope193 = pageScope; itemTemplateLoader._scope194 = pageScope;
            itemTemplateLoader._scope195 = pageScope; itemTemplateLoader._scope196 = pageScope; itemTemplateLoader._scope197 = pageScope; itemTemplateLoader._scope198 = pageScope; itemTemplateLoader._scope199 = pageScope;
            itemTemplateLoader.parentValues = new object[] { itemTemplate, surveyList, content, scrollView, layoutGrid, rootGrid, this };
            itemTemplateLoader.root = this;
            itemTemplate.LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(surveyList, itemTemplate);
            content.Children.Add(surveyList);

            scrollView.Content = content;
            layoutGrid.Children.Add(scrollView);

            // Footer
            var footerLayout = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand };
            Grid.SetRow(footerLayout, 2);
            footerLayout.GestureRecognizers.Add(CreateMenuSwipe());

            var submitButton = new Button
            {
                Text = "Submit",
                CornerRadius = 5,
                TextColor = Colors.White,
                Margin = new Thickness(15, 5, 15, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            submitButton.SetBinding(BackgroundColorProperty, new Binding("Settings.ThemeColor", source: AppSettings.Current));
            submitButton.SetBinding(Button.CommandProperty, "SubmitCommand");
            submitButton.SetBinding(IsVisibleProperty, new Binding("NoRecordVisibility", converter: reverseBoolValueConverter));
            footerLayout.Children.Add(submitButton);

            var footerMenu = new ContentView
            {
                ControlTemplate = (ControlTemplate)appResources["BeamFooterMenuTemplate"],
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            footerLayout.Children.Add(footerMenu);

            layoutGrid.Children.Add(footerLayout);
            rootGrid.Children.Add(layoutGrid);
            this.Content = rootGrid;
        }
    }
}
