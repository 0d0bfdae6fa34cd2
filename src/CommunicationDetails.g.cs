namespace pelriTia.MobileApp.Views {
    using System;
    using FFImageLoading.Cache;
    using FFImageLoading.Forms;
    using Xamarin.Forms;

    public partial class CommunicationDetails {
        private DataTemplate CreateAttachmentTemplate() {
            return new DataTemplate(() => {
                var communicationdetails = new Grid();
                communicationdetails.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                communicationdetails.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                communicationdetails.GestureRecognizers.Add(CreatePageCommandTap("BindingContext.PreviewIconTappedCommand"));

                var attachmentLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 10, 0, 0),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                attachmentLayout.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("FilePath", converter: (IValueConverter)FindStaticResource("VisiblityConverter")));
                Grid.SetRow(attachmentLayout, 0);
                Grid.SetColumn(attachmentLayout, 0);

                var statusImage = new CachedImage {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 25,
                    HeightRequest = 25,
                    Aspect = Aspect.AspectFit,
                    CacheType = CacheType.None,
                    CacheDuration = new TimeSpan(0),
                    DownsampleToViewSize = true
                };
                statusImage.SetBinding(CachedImage.SourceProperty,
                    new Binding("FileStatus", BindingMode.TwoWay, (IValueConverter)FindStaticResource("AttachmentFileStatusToSourceConverter")));
                statusImage.GestureRecognizers.Add(CreatePageCommandTap("BindingContext.DownloadTappedCommand"));
                attachmentLayout.Children.Add(statusImage);

                var fileTypeImage = new CachedImage {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10, 0, 0, 0),
                    DownsampleToViewSize = true
                };
                fileTypeImage.SetBinding(CachedImage.SourceProperty,
                    new Binding("FileName", converter: (IValueConverter)FindStaticResource("AttachmentFileToImageSourceConverter")));
                attachmentLayout.Children.Add(fileTypeImage);

                var fileNameLabel = new Label {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
                fileNameLabel.Style = (Style)FindStaticResource("AttachmentTextStyle");
                fileNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                fileNameLabel.MaxLines = 1;
                fileNameLabel.GestureRecognizers.Add(CreatePageCommandTap("BindingContext.PreviewIconTappedCommand"));
                attachmentLayout.Children.Add(fileNameLabel);

                communicationdetails.Children.Add(attachmentLayout);

                var view = new ViewCell();
                view.View = communicationdetails;
                return view;
            });
        }

        private TapGestureRecognizer CreatePageCommandTap(string commandPath) {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tapGestureRecognizer;
        }

        private object FindStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
