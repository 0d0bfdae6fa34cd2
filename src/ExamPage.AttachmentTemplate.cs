/*
 * Builds, in code, the row template for an attachment list: a single-cell grid holding a
 * horizontal row of status icon, file-type icon and file name, each bound to the row's item. Tap
 * gestures on the row, the status icon and the name call commands found on the binding context of
 * `exam`, passing the row item as parameter. Converters and styles come from `FindResource`, which
 * checks the page's resources before the application's.
 */
using System;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{

    public partial class ExamPage : ContentPageBase<ExamForm>
    {
        #region Public Methods

        /// <summary>
        /// Loads the data template.
        /// </summary>
        /// <returns>The data template.</returns>
        public object LoadDataTemplate()
        {
            var rowTapGesture = new TapGestureRecognizer();
            // The path goes through `exam`'s BindingContext, not the cell's own context, because
            // the cell's context is the attachment item, while the command lives on the page-level
            // context.
            rowTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentListTappedCommand", source: exam));
            // Binding to "." passes the cell's whole binding context, the attachment item, as the
            // command parameter.
            rowTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            // Each tappable element gets its own recognizer instance, even when two of them share
            // a command.
            var downloadTapGesture = new TapGestureRecognizer();
            downloadTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DonwloadTappedCommand", source: exam));
            downloadTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var nameTapGesture = new TapGestureRecognizer();
            nameTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentListTappedCommand", source: exam));
            nameTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var statusImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 25,
                HeightRequest = 25,
                Aspect = Aspect.AspectFit,
                CacheType = CacheType.None,
                CacheDuration = TimeSpan.Zero,
                DownsampleToViewSize = true,
            };
            // Caching is disabled so that a changed FileStatus always loads its icon afresh rather
            // than showing a cached image.
            statusImage.SetBinding(CachedImage.SourceProperty, new Binding("FileStatus", BindingMode.TwoWay, (IValueConverter)FindResource("AttachmentFileStatusToSourceConverter")));
            statusImage.GestureRecognizers.Add(downloadTapGesture);

            var fileTypeImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 0, 0),
                DownsampleToViewSize = true,
            };
            // The file-type icon is derived from the file name by the converter, so it follows the
            // same value the label shows.
            fileTypeImage.SetBinding(CachedImage.SourceProperty, new Binding("FileName", converter: (IValueConverter)FindResource("attachmentFileToImageSourceConverter")));

            var fileNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                Style = (Style)FindResource("AttachmentTextStyle")
            };
            fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
            fileNameLabel.GestureRecognizers.Add(nameTapGesture);

            var content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = {
                    statusImage,
                    fileTypeImage,
                    fileNameLabel
                }
            };
            // Row 0 and column 0 are the grid's only cell, and its star sizes let the content fill
            // the whole row.
            Grid.SetRow(content, 0);
            Grid.SetColumn(content, 0);

            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                Children = { content }
            };
            grid.GestureRecognizers.Add(rowTapGesture);

            return new ViewCell
            {
                View = grid
            };
        }
        #endregion

        private object FindResource(string key)
        {
            // Page resources take precedence, so a key defined here overrides one with the same
            // name at application level.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // The ResourceDictionary indexer throws KeyNotFoundException when the key exists in
            // neither dictionary.
            return Application.Current.Resources[key];
        }
    }
}
