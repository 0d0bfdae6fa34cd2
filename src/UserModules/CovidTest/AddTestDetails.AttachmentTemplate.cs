/*
 * Builds the row template for a list of attachments, pairing a small file icon with the file's
 * name. The template binds against each item's FileName, and it takes its converter, text colour
 * and style from static resources found through the page.
 */
using Xamarin.Forms;

using FFImageLoading.Forms;

using pelriTia.MobileApp.Forms.UserModules.CovidTest;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class AddTestDetails : ContentPageBase<AddTestDetailsForm>
{
    private DataTemplate CreateAttachmentItemTemplate()
    {
        // The lambda runs once for each displayed item, so every row gets its own grid, image and
        // label.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 8, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The Auto column fits the 20-unit icon plus its 10-unit left margin. The Star column
            // gives the label all the width that is left.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // DownsampleToViewSize decodes the image at the 20x20 view size instead of its full
            // resolution.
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
            // The icon source comes from FileName through the converter, while the label shows the
            // same FileName as plain text.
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
            fileNameLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("AttachmentTextStyle"));
            grid.Children.Add(fileNameLabel);

            return grid;
        });
    }
}
