/*
 * Builds the group header template for the notification page's grouped list in code. Each header
 * is a cell holding a grid that shows a small round colour marker and a label with the group key
 * and its item count in parentheses. The header's bindings read ParentItem.WorkTypeColor, Key and
 * ChildListItemCount from each group's binding context. Resources are looked up on the page first
 * and then on the application.
 */
using FFImageLoading;
using FFImageLoading.Maui.Transformations;
using pelriTia.Common.Framework.APILayer;
using pelriTia.MobileApp.Base;
using pelriTia.MobileApp.Model.Iac;
using pelriTia.Portal.Contracts.ViewModels.TimeManagement;
using pelriTia.Portal.ViewModels.ViewModels.TimeManagement;
using pelriTia.Portal.ViewModels.ViewModels.Welcome;
using pelriTia.Portal.ViewModels.ViewModels.WorkflowManagement;
using pelriTia.Portal.ViewModels.ViewModels.WorkflowManagement2;
using pelriTia.Portal.ViewModels.ViewModels.WorkflowManagement2.New;
using InputKit.Extensions.ObjectExtensions;
using pelriTia.MobileApp.Views.UserModules.Welcome;
using pelriTia.MobileApp.Views.UserModules.Welcome.Pages;
using AutoMapper;
using pelriTia.Portal.Contracts.ViewModels.Welcome;
using pelriTia.MobileApp.Views.UserModules.TimeManagement.TMToDA.Absence;
using pelriTia.MobileApp.Views.UserModules.TimeManagement.TMToDA.Overtime;
using pelriTia.MobileApp.Views.UserModules.TimeManagement.TMToDA.Clocking;
using pelriTia.Portal.Contracts.Constants.TimeManagement;
using pelriTia.MobileApp.Extensions;
using pelriTia.MobileApp.Views.UserModules.Things;
using pelriTia.MobileApp.Models;
using pelriTia.MobileApp.Behaviours.Individual;
using CommunityToolkit.Maui.Behaviors;

namespace pelriTia.MobileApp.Views.UserModules.NotificationCenter;

/// <summary>
/// This is the NotificationCenterPage class.
/// </summary>
public partial class NotificationCenterPage : ContentPage
{
    /// <summary>
    /// Builds the group header cell: a work type colour dot followed by the group key and its item count.
    /// </summary>
    private DataTemplate CreateGroupHeaderTemplate()
    {
        // Page resources win over application resources with the same key. When neither has the
        // key, the result is null, and that null is passed straight into the setters and the
        // converter cast below.
        object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;
            return null;
        }

        // The factory runs once for each header the list creates, so every header gets its own
        // control tree rather than sharing one.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnSpacing = 10d,
                Margin = new Thickness(0d, 0d, 0d, 0d),
                Padding = new Thickness(0d, 0d, 0d, 0d)
            };
            // The lookup returns object, so the untyped SetValue is used rather than assigning the
            // BackgroundColor property.
            grid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("BorderColor"));
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            // The header content goes in the star-sized column 1, and no child is placed in column
            // 0 here.
            Grid.SetColumn(headerLayout, 1);

            var colorDot = new StackLayout();
            // The value is read through the group's ParentItem, and the resource converter turns
            // it into the colour painted on the dot.
            colorDot.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ParentItem.WorkTypeColor")
            {
                Converter = (IValueConverter)FindStaticResource("ColorCodeConverter")
            });

            // A 28 by 28 frame with corner radius 14 (half the size) clips the dot to a circle.
            // Scale 0.4 draws it at about 11.2 units, but layout still reserves the full 28.
            var colorFrame = new Frame
            {
                HeightRequest = 28d,
                WidthRequest = 28d,
                CornerRadius = 14f,
                Padding = new Thickness(0d),
                Scale = 0.4,
                Margin = new Thickness(0d),
                HasShadow = false,
                IsClippedToBounds = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = colorDot
            };
            headerLayout.Children.Add(colorFrame);

            var titleLabel = new Label
            {
                FontSize = 16d,
                Padding = new Thickness(0d)
            };
            titleLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("DescriptionLabelStyle"));
            // These explicitly set values take precedence over any matching setters in the applied
            // style.
            titleLabel.FontFamily = "MontserratSemiBold";
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            var keySpan = new Span();
            keySpan.SetBinding(Span.TextProperty, new Binding("Key"));
            var countSpan = new Span();
            countSpan.SetBinding(Span.TextProperty, new Binding("ChildListItemCount"));

            // The spans join to form the title, for example Key "Approvals" with count 3 gives
            // "Approvals (3) ", with a trailing space.
            var formattedTitle = new FormattedString();
            formattedTitle.Spans.Add(keySpan);
            formattedTitle.Spans.Add(new Span { Text = " (" });
            formattedTitle.Spans.Add(countSpan);
            formattedTitle.Spans.Add(new Span { Text = ") " });
            titleLabel.FormattedText = formattedTitle;

            headerLayout.Children.Add(titleLabel);
            grid.Children.Add(headerLayout);

            // The grid is wrapped in a ViewCell because the list's templates produce cells rather
            // than bare views.
            return new ViewCell { View = grid };
        });
    }
}
