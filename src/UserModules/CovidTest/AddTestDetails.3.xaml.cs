using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Layouts;
using CommunityToolkit.Maui.Storage;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Animations;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using FFImageLoading.Maui;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class AddTestDetails : ContentPage
{
    private DataTemplate CreateAttachmentItemTemplate()
    {
        // The factory runs once per row, so every attachment gets its own grid, image and label.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 8, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The Auto column fits the 20-unit preview plus its 10-unit left margin; the Star
            // column gives the name the remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var fileImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 0, 0),
                DownsampleToViewSize = true
            };
            Grid.SetColumn(fileImage, 0);
            fileImage.SetBinding(CachedImage.SourceProperty,
                new Binding("FileName", converter: FindStaticResource("AttachmentFileToImageSourceConverter") as IValueConverter));
            grid.Children.Add(fileImage);

            var fileNameLabel = new Label();
            Grid.SetColumn(fileNameLabel, 1);
            fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
            fileNameLabel.SetValue(Label.TextColorProperty, FindStaticResource("GrayTextColor"));
            fileNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            fileNameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            fileNameLabel.Margin = new Thickness(5, 0, 0, 0);
            // The values set directly above take precedence over any setters in this style.
            fileNameLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("AttachmentTextStyle"));
            grid.Children.Add(fileNameLabel);

            return grid;
        });
    }

    /// <summary>
    /// Looks up the key in the page's own resources first, so a page entry overrides an
    /// application-wide one with the same key; returns null when neither defines it.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
