/*
 * Builds the row template for an attachment list on the data collection page and resolves the
 * converters and styles that template uses. Each row is a grid. Its left column holds a status
 * icon, a file-type icon and the file name. Its right column holds a delete icon. Every tap target
 * binds its command through the page itself, so the commands come from the page's binding context,
 * and each passes the row's own item as the command parameter. Converter and style lookups go
 * through FindResource, which checks the page's resources before the application's.
 */
using System;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
    {   

        /// <summary>
        /// Returns a template rather than a view, so the lambda below runs again for every cell the
        /// list creates. The resource lookups inside it therefore happen per cell, not when this
        /// method is called.
        /// </summary>
        private DataTemplate CreateAttachmentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 10, 10, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // Star widths are relative, so 0.8 and 0.2 split the row 4:1. For example, a
                // 300-unit-wide grid gives 240 to the file stack and 60 to the delete icon.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

                var fileStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Spacing = 0
                };
                Grid.SetRow(fileStack, 0);
                Grid.SetColumn(fileStack, 0);

                // With no cache and a zero cache duration, each new FileStatus value produces a
                // freshly loaded source instead of a stored copy of an earlier icon.
                var statusImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 25,
                    HeightRequest = 25,
                    Aspect = Aspect.AspectFit,
                    CacheType = CacheType.None,
                    CacheDuration = TimeSpan.Zero,
                    DownsampleToViewSize = true
                };
                // The converter turns the item's FileStatus into the icon source. The binding is
                // one-way because the image never writes the status back.
                statusImage.SetBinding(CachedImage.SourceProperty,
                    new Binding("FileStatus", BindingMode.OneWay,
                        FindResource<IValueConverter>("AttachmentFileStatusToSourceConverter")));
                var downloadTap = new TapGestureRecognizer();
                // The binding's source is the page, not the row item. The path therefore reads the
                // command from the page's BindingContext, which the row's own context would not
                // expose.
                downloadTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.DownloadTappedCommand", source: this));
                // "." binds to the row's whole item, so the command receives the attachment itself
                // rather than one of its properties.
                downloadTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                statusImage.GestureRecognizers.Add(downloadTap);
                fileStack.Children.Add(statusImage);

                var fileTypeImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10, 0, 0, 0),
                    DownsampleToViewSize = true
                };
                // The file-type icon is derived from FileName alone via the converter, so rows
                // with the same name pattern share an icon.
                fileTypeImage.SetBinding(CachedImage.SourceProperty,
                    new Binding("FileName",
                        converter: FindResource<IValueConverter>("AttachmentFileToImageSourceConverter")));
                fileStack.Children.Add(fileTypeImage);

                var fileNameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(5, 0, 0, 0),
                    Style = FindResource<Style>("AttachmentTextStyle")
                };
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
                var openTap = new TapGestureRecognizer();
                openTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.AttachmentListTappedCommand", source: this));
                openTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                fileNameLabel.GestureRecognizers.Add(openTap);
                fileStack.Children.Add(fileNameLabel);

                grid.Children.Add(fileStack);

                // The delete icon uses a fixed file source with no binding, so it looks the same
                // on every row.
                var deleteImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 24,
                    HeightRequest = 24,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(0, 0, 10, 0),
                    DownsampleToViewSize = true,
                    Source = ImageSource.FromFile("delete_bin_icon.png")
                };
                Grid.SetRow(deleteImage, 0);
                Grid.SetColumn(deleteImage, 1);
                var deleteTap = new TapGestureRecognizer();
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.DeleteAttachmentClickCommand", source: this));
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                deleteImage.GestureRecognizers.Add(deleteTap);
                grid.Children.Add(deleteImage);

                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// Page resources take priority over application resources for the same key. The result is
        /// cast directly to T, so a resource of another type throws instead of returning default.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            // This fallback indexes the application dictionary without checking for the key, so a
            // key missing from both dictionaries fails here.
            return (T)Application.Current.Resources[key];
        }
    }
}
