/*
 * Builds the survey page's question list in code and supplies the row used for each answer of a
 * one-choice question. The constructor wires the list's item template once the XAML has loaded.
 * LoadDataTemplate builds a fresh radio-button row for each answer, bound to that answer's
 * properties. A checked change on any row is sent as a command, with the answer item as its
 * parameter, to the view model behind surveyPage.
 */
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class SurveyPage : ContentPageBase<SurveyForm>
    {
        public SurveyPage()
        {
            // InitializeComponent has to run first, because it is what assigns the named
            // SurveyQuestions element used on the next lines.
            InitializeComponent();
            // Each question card is built in code, with the input of its type.
            BindableLayout.SetItemTemplate(SurveyQuestions, CreateQuestionTemplate());
        }

        // One answer of a one-choice question; iOS and Android get different row layouts.
        object LoadDataTemplate()
        {
            var rootLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            RadioButton RadioBtn = new RadioButton
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = (Color)Application.Current.Resources["TextColor"],
            };
            RadioBtn.SetBinding(RadioButton.ContentProperty, new Binding("AnswerText"));
            RadioBtn.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsSelected"));
            // Binding the group to the question id makes the answers of one question exclude each
            // other. For example, all answers of question 7 share one group, so checking one of
            // them unchecks the rest, while other questions keep their own choices.
            RadioBtn.SetBinding(RadioButton.GroupNameProperty, new Binding("SurveyQuestionId"));
            var radioBehavior = new pelriTia.MobileApp.Behaviours.EventToCommandBehavior()
            {
                EventName = "CheckedChanged"
            };
            // The command is looked up on surveyPage's BindingContext rather than the row's,
            // because the row's context is the answer item.
            radioBehavior.SetBinding(pelriTia.MobileApp.Behaviours.EventToCommandBehavior.CommandProperty, new Binding("BindingContext.RadioChangeCommand", source: surveyPage));
            radioBehavior.SetBinding(pelriTia.MobileApp.Behaviours.EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            // The resource indexer throws if the key is missing from the app resources, so
            // RadioChangedConverter must be registered before a row is built.
            radioBehavior.Converter = (pelriTia.MobileApp.Behaviours.RadioChangedConverter)Application.Current.Resources["RadioChangedConverter"];
            RadioBtn.Behaviors.Add(radioBehavior);

            // The answer text is held in the radio's own content, and the horizontal scroll lets
            // long text scroll sideways instead of being cut off.
            var ScrollView = new ScrollView()
            {
                Content = RadioBtn
            };
            ScrollView.Orientation = ScrollOrientation.Horizontal;
            var mainstackLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { ScrollView }
            };

            // The empty content leaves the text to answerLabel, which can expand across the rest
            // of the row.
            RadioButton androidRadioBtn = new RadioButton
            {
                Content = "",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            androidRadioBtn.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsSelected"));
            androidRadioBtn.SetBinding(RadioButton.GroupNameProperty, new Binding("SurveyQuestionId"));
            var androidRadioBehavior = new pelriTia.MobileApp.Behaviours.EventToCommandBehavior()
            {
                EventName = "CheckedChanged"
            };
            androidRadioBehavior.SetBinding(pelriTia.MobileApp.Behaviours.EventToCommandBehavior.CommandProperty, new Binding("BindingContext.RadioChangeCommand", source: surveyPage));
            androidRadioBehavior.SetBinding(pelriTia.MobileApp.Behaviours.EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            androidRadioBehavior.Converter = (pelriTia.MobileApp.Behaviours.RadioChangedConverter)Application.Current.Resources["RadioChangedConverter"];
            androidRadioBtn.Behaviors.Add(androidRadioBehavior);

            var stacklayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { androidRadioBtn }
            };
            var answerLabel = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };
            answerLabel.SetBinding(Label.TextProperty, new Binding("AnswerText"));
            stacklayout.Children.Add(answerLabel);

            var platformLayout = new OnPlatform<StackLayout>();
            platformLayout.Platforms.Add(new On()
            {
                Platform = new List<string> { "iOS" },
                Value = mainstackLayout
            });
            platformLayout.Platforms.Add(new On()
            {
                Platform = new List<string> { "Android" },
                Value = stacklayout
            });

            // The cast resolves the OnPlatform value for the running platform, so only one of the
            // two layouts is added.
            rootLayout.Children.Add((StackLayout)platformLayout);
            return rootLayout;
        }
    }
}
