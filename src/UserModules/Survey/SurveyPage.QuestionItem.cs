/*
 * Builds in code the view for one survey question card: a bordered frame holding a title row and
 * five answer controls, of which each item's QuestionTypeId picks the visible one through the
 * QuestionTypeConverter resource with parameters "1" to "5". Plain bindings resolve against each
 * question item, while the picker and true/false commands bind to the page's own BindingContext
 * through source: this. Styles, colours and the converter come from LookupResource, which checks
 * the page resources before the application's. The true/false radio buttons are built by
 * CreateTrueFalseOption and then moved into a per-card group.
 */
#nullable disable

#pragma warning disable IL3050

using System;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.Survey;


[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views/UserModules/Survey/SurveyPage.xaml")]
public partial class SurveyPage : global::Microsoft.Maui.Controls.ContentPage
{
    private View CreateQuestionItemView()
    {
        // If the key is not found, LookupResource returns null and the cast keeps it null, so the
        // visibility bindings below would run without a converter.
        var questionTypeConverter = (IValueConverter)LookupResource("QuestionTypeConverter");

        var questionLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(10, 5, 10, 0),
            Padding = new Thickness(2),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0
        };
        // Binding the outer layout to the item's IsVisible lets the item hide its whole card,
        // frame included.
        questionLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");

        var questionFrame = new Frame
        {
            CornerRadius = 5,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HasShadow = false,
            IsClippedToBounds = true,
            VerticalOptions = LayoutOptions.StartAndExpand,
            Padding = new Thickness(10),
            BorderColor = (Color)LookupResource("BorderColor")
        };
        questionFrame.SetBinding(VisualElement.BackgroundColorProperty, "MessageBackgroundColor");

        var contentLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand
        };

        var titleLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(5, 0, 0, -10),
            HorizontalOptions = LayoutOptions.StartAndExpand
        };

        var requiredLabel = new Label
        {
            Text = "*",
            TextColor = Colors.Red,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // The red asterisk shows only when the item's IsRequiredQuestion is true.
        requiredLabel.SetBinding(VisualElement.IsVisibleProperty, "IsRequiredQuestion");
        titleLayout.Children.Add(requiredLabel);

        // Html text type lets QuestionText carry markup rather than showing it as raw tags.
        var questionLabel = new Label
        {
            TextType = TextType.Html,
            Margin = new Thickness(5, 0, 0, 0),
            Style = (Style)LookupResource("TitleLabelStyle"),
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand
        };
        questionLabel.SetBinding(Label.TextProperty, "QuestionText");
        titleLayout.Children.Add(questionLabel);
        contentLayout.Children.Add(titleLayout);

        var answerEditor = new Editor
        {
            Placeholder = "Enter here",
            Margin = new Thickness(0, 0, 0, 0),
            Style = (Style)LookupResource("EditorFontStyle")
        };
        answerEditor.SetBinding(Editor.TextProperty, "AnswerText");
        // The editor is for free-text answers and shows only when the converter accepts
        // QuestionTypeId with parameter "1".
        answerEditor.SetBinding(VisualElement.IsVisibleProperty, new Binding("QuestionTypeId", converter: questionTypeConverter, converterParameter: "1"));
        contentLayout.Children.Add(answerEditor);

        var singleChoiceLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical
        };
        // Each entry of SurveyAnswerList becomes one row built by CreateSingleChoiceAnswerView.
        // The multiple-choice list and the picker read the same list, and the QuestionTypeId
        // bindings decide which of them is visible.
        singleChoiceLayout.SetBinding(BindableLayout.ItemsSourceProperty, "SurveyAnswerList");
        singleChoiceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("QuestionTypeId", converter: questionTypeConverter, converterParameter: "2"));
        BindableLayout.SetItemTemplate(singleChoiceLayout, new DataTemplate(CreateSingleChoiceAnswerView));
        contentLayout.Children.Add(singleChoiceLayout);

        var multipleChoiceLayout = new StackLayout();
        multipleChoiceLayout.SetBinding(BindableLayout.ItemsSourceProperty, "SurveyAnswerList");
        multipleChoiceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("QuestionTypeId", converter: questionTypeConverter, converterParameter: "3"));
        BindableLayout.SetItemTemplate(multipleChoiceLayout, new DataTemplate(CreateMultipleChoiceAnswerView));
        contentLayout.Children.Add(multipleChoiceLayout);

        var trueFalseLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical
        };
        trueFalseLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("QuestionTypeId", converter: questionTypeConverter, converterParameter: "4"));

        // On Android the button content is empty and a separate label shows the text. On iOS the
        // text is the button content and no label is added. On any other platform both options are
        // skipped and this layout stays empty.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            trueFalseLayout.Children.Add(CreateTrueFalseOption("IsTrue", "", "True"));
            trueFalseLayout.Children.Add(CreateTrueFalseOption("IsFalse", "", "False"));
        }
        else if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            trueFalseLayout.Children.Add(CreateTrueFalseOption("IsTrue", "True", null));
            trueFalseLayout.Children.Add(CreateTrueFalseOption("IsFalse", "False", null));
        }
        // Each card gets its own group name so its true/false pair is exclusive only within the card.
        var trueFalseGroupName = Guid.NewGuid().ToString();
        // The check relies on CreateTrueFalseOption putting the RadioButton first in each option
        // layout. Any other child is left with the shared "TrueOrFalse" group.
        foreach (var child in trueFalseLayout.Children)
        {
            if (child is StackLayout option && option.Children.Count > 0 && option.Children[0] is RadioButton optionButton)
                optionButton.GroupName = trueFalseGroupName;
        }
        contentLayout.Children.Add(trueFalseLayout);

        var answerPicker = new Picker
        {
            Title = "Select",
            TextColor = Colors.Gray,
            Margin = new Thickness(0, 0, 0, 0),
            VerticalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)LookupResource("PickerFontStyle")
        };
        // Picker rows show each answer's AnswerText, and the chosen answer object is written to
        // SelecedSurveyAnswer on the item.
        answerPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("SurveyAnswerList", BindingMode.TwoWay));
        answerPicker.ItemDisplayBinding = new Binding("AnswerText");
        answerPicker.SetBinding(Picker.SelectedItemProperty, "SelecedSurveyAnswer");
        answerPicker.SetBinding(VisualElement.IsVisibleProperty, new Binding("QuestionTypeId", converter: questionTypeConverter, converterParameter: "5"));

        var pickerBehavior = new EventToCommandBehavior
        {
            EventName = "SelectedIndexChanged"
        };
        // "." passes the question item itself as the command parameter, so the page command knows
        // which question changed.
        pickerBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
        // The command lives on the page's BindingContext, not on the question item, so the binding
        // sets the page as its source.
        pickerBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.PickerChangedEventCommand", source: this));
        answerPicker.Behaviors.Add(pickerBehavior);
        contentLayout.Children.Add(answerPicker);

        questionFrame.Content = contentLayout;
        questionLayout.Children.Add(questionFrame);
        return questionLayout;
    }

    /// <summary>
    /// Builds one true/false row whose button IsChecked is bound to checkedPath on the question
    /// item, for example "IsTrue". A non-null labelText adds a text label beside the button.
    /// </summary>
    private StackLayout CreateTrueFalseOption(string checkedPath, string content, string labelText)
    {
        var optionLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.StartAndExpand
        };

        // Each true/false button starts in the group "TrueOrFalse"; CreateQuestionItemView then
        // gives each card's pair its own group name so checking one unchecks only its partner.
        var optionButton = new RadioButton
        {
            Content = content,
            GroupName = "TrueOrFalse",
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        optionButton.SetBinding(RadioButton.IsCheckedProperty, checkedPath);

        var checkedBehavior = new EventToCommandBehavior
        {
            EventName = "CheckedChanged"
        };
        // CheckedChanged fires whenever a button's IsChecked changes. Selecting one option
        // therefore fires for the partner that becomes unchecked as well, and the question item is
        // passed each time.
        checkedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TrueFalseChangeCommand", source: this));
        checkedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
        optionButton.Behaviors.Add(checkedBehavior);
        optionLayout.Children.Add(optionButton);

        // A null labelText, as on the iOS path, adds no label. The text is then carried only by
        // the button content.
        if (labelText != null)
        {
            optionLayout.Children.Add(new Label
            {
                Text = labelText,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
        }

        return optionLayout;
    }

    /// <summary>
    /// Looks in the page's Resources first and falls back to the application's. It returns null
    /// when neither has the key, so each caller's cast decides what happens next.
    /// </summary>
    private object LookupResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        // Application.Current can be null, for example when the page is built with no running app,
        // so it is checked before its resources are read.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
