/*
 * Builds in code the item template for the survey page's question list. Each item is a bordered
 * card with a header (a red asterisk for required questions, then the question text) and five
 * answer controls. Each control's visibility comes from the QuestionTypeId converter, given its
 * own code from "1" to "5". Picker and radio changes reach commands through EventToCommandBehavior
 * bound to this page's BindingContext, not the question's. Resources are looked up on the page
 * first, then on the application.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using LabelHtml.Forms.Plugin.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class SurveyPage
    {
        /// <summary>
        /// The factory runs for every item view the list creates, so each question gets its own
        /// controls and behaviours, and their bindings resolve against that question object as
        /// BindingContext.
        /// </summary>
        private DataTemplate CreateQuestionTemplate()
        {
            return new DataTemplate(() =>
            {
                var requiredLabel = new Label
                {
                    Text = "*",
                    TextColor = Color.Red,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The asterisk shows or hides with IsRequiredQuestion, so the header holds one or
                // two children visibly.
                requiredLabel.SetBinding(VisualElement.IsVisibleProperty, "IsRequiredQuestion");

                // HtmlLabel renders QuestionText as markup rather than as plain text.
                var questionLabel = new HtmlLabel
                {
                    Style = (Style)GetResource("TitleLabelStyle"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                questionLabel.SetBinding(Label.TextProperty, "QuestionText");

                var questionHeader = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                questionHeader.Children.Add(requiredLabel);
                questionHeader.Children.Add(questionLabel);

                var answerEditor = new Editor
                {
                    Placeholder = "Enter here",
                    Style = (Style)GetResource("EditorFontStyle")
                };
                answerEditor.SetBinding(Editor.TextProperty, "AnswerText");
                // Each answer control below uses this same converter binding with its own code, so
                // which controls show for a question depends only on what the converter returns
                // for QuestionTypeId and that code.
                answerEditor.SetBinding(VisualElement.IsVisibleProperty, QuestionTypeBinding("1"));

                var typeTwoAnswers = new StackLayout { Orientation = StackOrientation.Vertical };
                // A one-choice question only gets the one-choice buttons: hidden ones over another
                // question's answers, grouped by that question, would keep only one answer ticked.
                typeTwoAnswers.Triggers.Add(new DataTrigger(typeof(StackLayout)) { Binding = new Binding("QuestionTypeId"), Value = 2,
                    Setters = { new Setter { Property = BindableLayout.ItemsSourceProperty, Value = new Binding("SurveyAnswerList") } } });
                // The trigger above compares QuestionTypeId with the integer 2, while visibility
                // passes the string "2" to the converter; items are created only while the
                // trigger's condition holds.
                typeTwoAnswers.SetBinding(VisualElement.IsVisibleProperty, QuestionTypeBinding("2"));
                // Item views come from the page's LoadDataTemplate, built once per answer in
                // SurveyAnswerList.
                BindableLayout.SetItemTemplate(typeTwoAnswers, new DataTemplate(LoadDataTemplate));

                var typeThreeAnswers = new StackLayout();
                // Unlike the type two list, this source is bound directly, so answer views are
                // built for every question, and visibility alone hides them.
                typeThreeAnswers.SetBinding(BindableLayout.ItemsSourceProperty, "SurveyAnswerList");
                typeThreeAnswers.SetBinding(VisualElement.IsVisibleProperty, QuestionTypeBinding("3"));
                BindableLayout.SetItemTemplate(typeThreeAnswers, new DataTemplate(LoadAnswerTemplate));

                var trueFalseLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                trueFalseLayout.SetBinding(VisualElement.IsVisibleProperty, QuestionTypeBinding("4"));
                // Both options bind through the same question, one to IsTrue and one to IsFalse,
                // and share that question's radio group.
                trueFalseLayout.Children.Add(CreateTrueFalseOption("True", "IsTrue"));
                trueFalseLayout.Children.Add(CreateTrueFalseOption("False", "IsFalse"));

                var answerPicker = new Picker
                {
                    Title = "Select",
                    TextColor = Color.Gray,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)GetResource("PickerFontStyle")
                };
                // Items are shown through each answer's AnswerText, set just below.
                answerPicker.SetBinding(Picker.ItemsSourceProperty, "SurveyAnswerList", BindingMode.TwoWay);
                answerPicker.ItemDisplayBinding = new Binding("AnswerText");
                // The path is used as it stands; Picker's SelectedItem binds two-way by default,
                // so a choice writes back to the question.
                answerPicker.SetBinding(Picker.SelectedItemProperty, "SelecedSurveyAnswer");
                answerPicker.SetBinding(VisualElement.IsVisibleProperty, QuestionTypeBinding("5"));

                var pickerBehavior = new EventToCommandBehavior();
                pickerBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");
                // The "." path passes the question object itself as the command parameter.
                pickerBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
                // Source is the page, so BindingContext here is the page's, reaching
                // PickerChangedEventCommand, which the question object does not carry.
                pickerBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.PickerChangedEventCommand", source: this));
                answerPicker.Behaviors.Add(pickerBehavior);

                var contentLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
                contentLayout.Children.Add(questionHeader);
                contentLayout.Children.Add(answerEditor);
                contentLayout.Children.Add(typeTwoAnswers);
                contentLayout.Children.Add(typeThreeAnswers);
                contentLayout.Children.Add(trueFalseLayout);
                contentLayout.Children.Add(answerPicker);

                var questionFrame = new Frame
                {
                    CornerRadius = 5,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HasShadow = false,
                    IsClippedToBounds = true,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(10),
                    BorderColor = (Color)GetResource("BorderColor"),
                    Content = contentLayout
                };
                // Each card's background follows the question's MessageBackgroundColor.
                questionFrame.SetBinding(VisualElement.BackgroundColorProperty, "MessageBackgroundColor");

                var questionLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(10, 5, 10, 0),
                    Padding = new Thickness(2),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0
                };
                // Hiding a question through IsVisible collapses its whole card, margin included.
                questionLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
                questionLayout.Children.Add(questionFrame);

                return questionLayout;
            });
        }

        /// <summary>
        /// On Android the radio gets empty content and a separate label holds the text; on iOS the
        /// text is the radio's own content. Any other platform gets null.
        /// </summary>
        private StackLayout CreateTrueFalseOption(string text, string isCheckedPath)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    var androidLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                    androidLayout.Children.Add(CreateTrueFalseRadioButton("", isCheckedPath));
                    androidLayout.Children.Add(new Label { Text = text, VerticalOptions = LayoutOptions.CenterAndExpand });
                    return androidLayout;
                case Device.iOS:
                    var iosLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                    iosLayout.Children.Add(CreateTrueFalseRadioButton(text, isCheckedPath));
                    return iosLayout;
                default:
                    return null;
            }
        }

        /// <summary>
        /// content is the radio's caption, empty on Android; isCheckedPath names the question
        /// property, IsTrue or IsFalse, the check state binds to.
        /// </summary>
        private RadioButton CreateTrueFalseRadioButton(string content, string isCheckedPath)
        {
            var radioButton = new RadioButton
            {
                Content = content,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // One group a question, so answering one true or false question keeps the others'.
            radioButton.SetBinding(RadioButton.GroupNameProperty, new Binding("SurveyQuestionId", stringFormat: "TrueOrFalse{0}"));
            // Checked state comes from the question property named by isCheckedPath.
            radioButton.SetBinding(RadioButton.IsCheckedProperty, isCheckedPath);

            var behavior = new EventToCommandBehavior();
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, "CheckedChanged");
            // As with the picker, the command is found on the page's BindingContext, while the
            // parameter below is the question itself.
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TrueFalseChangeCommand", source: this));
            behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
            // The behaviour's converter is taken from the page or app resources under
            // RadioChangedConverter.
            behavior.Converter = (IValueConverter)GetResource("RadioChangedConverter");
            radioButton.Behaviors.Add(behavior);

            return radioButton;
        }

        private Binding QuestionTypeBinding(string questionType)
        {
            // The question type code travels as a string converter parameter, for example "4" for
            // the true and false layout.
            return new Binding("QuestionTypeId", converter: (IValueConverter)GetResource("QuestionTypeConverter"), converterParameter: questionType);
        }

        private object GetResource(string key)
        {
            // Page resources win when the key exists there; otherwise the application dictionary
            // is used, whose indexer throws when the key is absent there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
