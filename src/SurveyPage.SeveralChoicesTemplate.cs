/*
 * Builds the row shown for one survey answer: a horizontal layout with a checkbox bound to the
 * answer's IsSelected and a label bound to its AnswerText. Visual states switch the checkbox color
 * between a gray resource and the app's theme color. A behavior forwards each CheckedChanged event
 * to the page's CheckboxChangeCommand, with the answer item as its parameter. FindResource
 * supplies resources from the page first, then from the application.
 */
using pelriTia.MobileApp.Behaviours;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class SurveyPage : ContentPageBase<SurveyForm>
    {
        private View LoadAnswerTemplate()
        {
            var answerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var answerCheckBox = new CheckBox
            {
                HeightRequest = 25d
            };
            answerCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));

            // The CheckBox moves itself into states named Normal and IsChecked, so these names
            // must match exactly or the color never changes.
            var commonStates = new VisualStateGroup { Name = "CommonStates" };

            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter
            {
                Property = CheckBox.ColorProperty,
                Value = FindResource("LightGrayColor")
            });
            commonStates.States.Add(normalState);

            var checkedState = new VisualState { Name = "IsChecked" };
            checkedState.Setters.Add(new Setter
            {
                Property = CheckBox.ColorProperty,
                Value = new Binding("Settings.ThemeColor", source: AppSettings.Current)
            });
            commonStates.States.Add(checkedState);

            VisualStateManager.GetVisualStateGroups(answerCheckBox).Add(commonStates);

            var checkedChangedBehavior = new EventToCommandBehavior();
            checkedChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "CheckedChanged");
            // The source is the page because the row's own context is the answer item, which has
            // no command.
            checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.CheckboxChangeCommand", source: this));
            // "." passes the answer item itself as the parameter.
            checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            checkedChangedBehavior.Converter = (IValueConverter)FindResource("CheckedChangedConverter");
            answerCheckBox.Behaviors.Add(checkedChangedBehavior);

            answerLayout.Children.Add(answerCheckBox);

            var answerLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            answerLabel.SetBinding(Label.TextProperty, new Binding("AnswerText"));

            answerLayout.Children.Add(answerLabel);

            return answerLayout;
        }

        /// <summary>
        /// Looks in the page's dictionary first; if the key is missing there, the application
        /// dictionary indexer throws for a key it also lacks.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
