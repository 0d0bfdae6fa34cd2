/*
 * Builds an attachment list row in code: a white grid holding a horizontal stack with a
 * download-status icon, a file-type icon and a single-line truncated name. Each row's icons and
 * text bind to the attachment item the cell is given (FileStatus, FileType, DisplayName) through
 * converters and styles looked up by key with FindResource. Taps are routed by CreateTapGesture to
 * commands on the page's own BindingContext, with the tapped attachment passed as the parameter.
 * The status icon sends DownloadTappedCommand, while the grid, stack and name send
 * AttachmentListTappedCommand.
 */
using System;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Views;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaDetail :ContentPageBase<Forms.AgendaDetailForm>
    {
        #region attachment template
        /// <summary>
        /// Returns a new cell each call, so it can serve as a list item template whose views
        /// inherit the item as BindingContext.
        /// </summary>
        private ViewCell CreateAttachmentCell()
        {
            var cell = new ViewCell();

            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                BackgroundColor = Color.White
            };
            // The grid, stack and label each get their own recognizer from a separate
            // CreateTapGesture call, so the row opens the attachment wherever it is tapped.
            grid.GestureRecognizers.Add(CreateTapGesture("BindingContext.AttachmentListTappedCommand"));

            var stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(stack, 0);
            Grid.SetColumn(stack, 0);
            stack.GestureRecognizers.Add(CreateTapGesture("BindingContext.AttachmentListTappedCommand"));

            // Caching is turned off for this icon, so each status image is loaded anew instead of
            // being reused from the image cache.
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
            // If the converter key is not found, FindResource yields null, and the binding then
            // has no converter and passes FileStatus through unconverted.
            statusImage.SetBinding(CachedImage.SourceProperty,
                new Binding("FileStatus", BindingMode.OneWay, (IValueConverter)FindResource("AttachmentFileStatusToSourceConverter")));
            // This icon alone binds the download command rather than the list-tap command.
            statusImage.GestureRecognizers.Add(CreateTapGesture("BindingContext.DownloadTappedCommand"));
            stack.Children.Add(statusImage);

            var typeImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 0, 0),
                DownsampleToViewSize = true
            };
            typeImage.SetBinding(CachedImage.SourceProperty,
                new Binding("FileType", converter: (IValueConverter)FindResource("AttachmentTypeToImageSourceConverter")));
            stack.Children.Add(typeImage);

            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                Style = (Style)FindResource("AttachmentTextStyle")
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("DisplayName"));
            nameLabel.GestureRecognizers.Add(CreateTapGesture("BindingContext.AttachmentListTappedCommand"));
            stack.Children.Add(nameLabel);

            grid.Children.Add(stack);
            cell.View = grid;
            return cell;
        }

        private TapGestureRecognizer CreateTapGesture(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // With source set to the page, a path such as "BindingContext.DownloadTappedCommand"
            // resolves against the page's view model, not the row's item.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            // "." binds to the recognizer's own BindingContext, which is the attachment item
            // inherited from the cell.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tap;
        }

        /// <summary>
        /// Looks up the page's resources first and then the application's, so a page-level key
        /// overrides an application-level one.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A missing key returns null, so the callers' casts give a null converter or style
            // rather than throwing.
            return null;
        }
        #endregion
    }
}
