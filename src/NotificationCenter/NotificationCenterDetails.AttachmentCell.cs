/*
 * Builds in code the row template for the page's attachment list. Each row shows a status icon, a
 * file-type icon and a display name, all bound to that row's item. Taps on the grid, the stack or
 * the name run the page's AttachmentListTappedCommand, and taps on the status icon run
 * DownloadTappedCommand; each command gets the tapped item as its parameter. Converters and the
 * text style are looked up first in the page's resources and then in the application's.
 */
using System;

using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.NotificationCenter
{
    public partial class NotificationCenterDetails : ContentPageBase<NotificationCenterDetailsForm>
    {
        public NotificationCenterDetails()
        {
            // Must run before the template is assigned, because it creates _filesListView and the
            // page's Resources from the markup.
            InitializeComponent();
	        
            #region DataTemplate
            // The factory runs for each cell the list creates, so every row gets its own views,
            // bindings and gesture recognizers, and FindResource runs once per cell.
            _filesListView.ItemTemplate = new DataTemplate(() =>
            {
                // Caching is turned off (CacheType None, zero duration), so each change of the
                // bound FileStatus source loads the image again instead of reusing a cached copy.
                var fileStatusImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 25,
                    HeightRequest = 25,
                    Aspect = Aspect.AspectFit,
                    CacheType = FFImageLoading.Cache.CacheType.None,
                    CacheDuration = TimeSpan.Zero,
                    DownsampleToViewSize = true,
                    GestureRecognizers =
                    {
                        CreateTapGesture("BindingContext.DownloadTappedCommand"),
                    }
                };
                fileStatusImage.SetBinding(CachedImage.SourceProperty, new Binding("FileStatus", BindingMode.TwoWay, (IValueConverter)FindResource("AttachmentFileStatusToSourceConverter")));

                var fileTypeImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10 , 0 , 0 , 0),
                    DownsampleToViewSize = true,
                };
                fileTypeImage.SetBinding(CachedImage.SourceProperty, new Binding("FileType", converter: (IValueConverter)FindResource("AttachmentTypeToImageSourceConverter")));

                var fileNameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(10,0,0,0),
                    Style = (Style)FindResource("AttachmentTextStyle"),
                    GestureRecognizers =
                    {
                        CreateTapGesture("BindingContext.AttachmentListTappedCommand"),
                    },
                };
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("DisplayName"));

                // The Grid has one star-sized row and one star-sized column, so its single
                // StackLayout takes the whole cell. The same tap command is attached to the Grid,
                // the StackLayout and the name label.
                return new ViewCell()
                {
                    View = new Grid()
                    {
                        RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                        ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                        GestureRecognizers =
                        {
                            CreateTapGesture("BindingContext.AttachmentListTappedCommand"),
                        },
                        Children =
                        {
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Margin = new Thickness(10),
                                Spacing = 0,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                GestureRecognizers =
                                {
                                    CreateTapGesture("BindingContext.AttachmentListTappedCommand"),
                                },
                                Children = 
                                {
                                    fileStatusImage,
                                    fileTypeImage,
                                    fileNameLabel,
                                }
                            }
                        },
                    },
                }; 
               
            });
            #endregion
        }

        /// <summary>
        /// The path starts at BindingContext and the binding source is the page, so the command
        /// comes from the page's view model rather than from the row item. The "." parameter
        /// binding passes the row's own item. Until the page's BindingContext is set, the command
        /// resolves to null.
        /// </summary>
        private TapGestureRecognizer CreateTapGesture(string commandPath)
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tapGesture;
        }

        /// <summary>
        /// Page resources take priority. If the key is in neither dictionary, the
        /// Application.Current.Resources indexer throws KeyNotFoundException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
