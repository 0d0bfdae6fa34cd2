/*
 * Builds, in code, the view for one day of a calendar week strip: a weekday label above a tappable
 * framed cell that shows the date and a horizontal row of color items. The day's visuals are bound
 * to the item's own BindingContext (DisplayDayOfWeek, DisplayDate, IsSelected, IsToday, Colors).
 * The tap command comes from root's BindingContext, so every day shares one
 * WeekDateSelectionCommand. Styles and converters are looked up by key through FindResource, which
 * checks the page's resources first and the application's second.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.Calendar;

public partial class Calendar : ContentPage
{
    private sealed partial class kl
    {
        /// <summary>
        /// Acts as the factory for a DataTemplate, so it runs once per item and returns a fresh
        /// Grid each time, and no view is shared between days.
        /// </summary>
        internal object LoadDataTemplate()
        {
            Grid dayGrid = new Grid
            {
                WidthRequest = 30d,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            dayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dayGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45d) });

            Label dayOfWeekLabel = new Label
            {
                HeightRequest = 20d,
                Style = (Style)FindResource("TitleLabelStyle"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            dayOfWeekLabel.SetBinding(Label.TextProperty, new Binding("DisplayDayOfWeek"));
            Grid.SetRow(dayOfWeekLabel, 0);
            dayGrid.Children.Add(dayOfWeekLabel);

            Frame dateFrame = new Frame
            {
                Padding = new Thickness(2d),
                HasShadow = false,
                CornerRadius = 2f
            };
            // Fill and border use the same converter, but the fill is keyed by IsSelected and the
            // border by IsToday, so a day can show as today without being selected.
            dateFrame.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("IsSelected", converter: (IValueConverter)FindResource("CalendarTodayHighlightColorConverter")));
            Grid.SetRow(dateFrame, 1);
            dateFrame.SetBinding(Frame.BorderColorProperty,
                new Binding("IsToday", converter: (IValueConverter)FindResource("CalendarTodayHighlightColorConverter")));

            TapGestureRecognizer dateTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // Setting source to root makes this binding read from the page's context instead of
            // the day item's. CommandParameter "." then passes the whole day item to the command.
            dateTapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.WeekDateSelectionCommand", source: root));
            dateTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            dateFrame.GestureRecognizers.Add(dateTapGesture);

            Grid dateGrid = new Grid
            {
                Padding = new Thickness(0d)
            };

            Label dateLabel = new Label
            {
                Style = (Style)FindResource("TitleLabelStyle"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                HeightRequest = 20d,
                Margin = new Thickness(0d, 0d, 0d, 10d),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            dateLabel.SetBinding(Label.TextProperty, new Binding("DisplayDate"));
            dateLabel.SetBinding(Label.TextColorProperty,
                new Binding("IsSelected", converter: (IValueConverter)FindResource("CalendarSelectedColorConverter")));
            dateGrid.Children.Add(dateLabel);

            StackLayout colorsLayout = new StackLayout
            {
                Spacing = 0d,
                HeightRequest = 30d,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0d, 10d, 0d, 0d)
            };
            colorsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Colors"));
            // Each color entry gets its own template, built with the same root so that its
            // bindings can also reach the page.
            DataTemplate colorTemplate = new DataTemplate(new Func<object>(new km { root = root }.LoadDataTemplate));
            BindableLayout.SetItemTemplate(colorsLayout, colorTemplate);
            dateGrid.Children.Add(colorsLayout);

            // The date label and the colors layout sit in dateGrid's single default cell. The
            // label's bottom margin and the layout's top margin, 10 each, keep them apart.
            dateFrame.Content = dateGrid;
            dayGrid.Children.Add(dateFrame);
            return dayGrid;
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key, and the casts at the call sites then
        /// yield a null Style or converter.
        /// </summary>
        private object FindResource(string key)
        {
            // Page resources are only searched when root is a VisualElement whose Resources is not
            // null.
            if (root is VisualElement page && page.Resources != null && page.Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
