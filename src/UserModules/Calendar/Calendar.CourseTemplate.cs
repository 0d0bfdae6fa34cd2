/*
 * Builds the course list's row template in code: each row is a ViewCell holding a padded stack
 * with one label bound to the item's CurriculumName. Tapping the stack runs the list's tap command
 * with that item. Colour and style come from a lookup that checks page resources, then application
 * resources.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Calendar
{
    public partial class Calendar : ContentPage
    {
        private object LoadDataTemplate_CourseView_DataTemplate()
        {
            var cell = new ViewCell();

            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)
            };

            var tapGesture = new TapGestureRecognizer();
            // Uses listView as the source so the path reaches the list's BindingContext rather
            // than the row item, which is the cell's own context.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CourseListTappedCommand", source: listView));
            // "." passes the whole row item as the command parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            layout.GestureRecognizers.Add(tapGesture);

            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding("CurriculumName"));
            label.SetValue(Label.TextColorProperty, FindStaticResource("GrayTextColor"));
            label.SetValue(VisualElement.StyleProperty, FindStaticResource("DescriptionLabelStyle"));
            layout.Children.Add(label);

            cell.View = layout;
            return cell;
        }

        private object FindStaticResource(string key)
        {
            // Page resources win over application ones with the same key, and null is returned
            // when neither has the key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
