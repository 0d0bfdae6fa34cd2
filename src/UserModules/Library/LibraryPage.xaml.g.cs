using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms.UserModules.Library;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.Library
{
    [XamlFilePath("Views/UserModules/Library/LibraryPage.xaml")]
    public partial class LibraryPage : ContentPageBase<LibraryForm>
    {
        private object LookupStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private DataTemplate CreateHistoryItemTemplate()
        {
            return new DataTemplate(() =>
            {
                TapGestureRecognizer CreateExpandCollapseTap()
                {
                    var tap = new TapGestureRecognizer();
                    tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HistoryExpandCollapseClickCommand", source: this));
                    tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    return tap;
                }

                Label CreateDetailLabel(string title, string path)
                {
                    var formattedText = new FormattedString();

                    var titleSpan = new Span { Text = title };
                    titleSpan.SetValue(Span.StyleProperty, LookupStaticResource("TitleLabelStyle"));
                    formattedText.Spans.Add(titleSpan);

                    formattedText.Spans.Add(new Span { Text = " " });

                    var valueSpan = new Span();
                    valueSpan.SetBinding(Span.TextProperty, path);
                    valueSpan.SetValue(Span.StyleProperty, LookupStaticResource("DescriptionLabelStyle"));
                    formattedText.Spans.Add(valueSpan);

                    return new Label { FormattedText = formattedText };
                }

                var root = new StackLayout
                {
                    Padding = new Thickness(10, 5, 10, 0)
                };

                // Header: title with expand/collapse arrow
                var headerFrame = new Frame
                {
                    CornerRadius = 5,
                    HasShadow = false,
                    Padding = new Thickness(6),
                    HeightRequest = 40,
                    IsClippedToBounds = true
                };
                headerFrame.SetValue(Frame.BorderColorProperty, LookupStaticResource("BorderColor"));
                headerFrame.GestureRecognizers.Add(CreateExpandCollapseTap());

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };

                var titleLabel = new Label
                {
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                titleLabel.SetValue(VisualElement.StyleProperty, LookupStaticResource("TitleLabelStyle"));
                headerLayout.Children.Add(titleLabel);

                var arrowLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                arrowLayout.GestureRecognizers.Add(CreateExpandCollapseTap());

                var arrowImage = new CachedImage
                {
                    Margin = new Thickness(10, 0, 10, 0),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 0.8,
                    IsVisible = true
                };
                arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");
                arrowImage.GestureRecognizers.Add(CreateExpandCollapseTap());
                arrowLayout.Children.Add(arrowImage);

                headerLayout.Children.Add(arrowLayout);
                headerFrame.Content = headerLayout;
                root.Children.Add(headerFrame);

                // Details
                var detailsFrame = new Frame
                {
                    CornerRadius = 5,
                    HasShadow = false,
                    Padding = new Thickness(5)
                };
                detailsFrame.SetValue(Frame.BorderColorProperty, LookupStaticResource("BorderColor"));
                detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

                var detailsLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(5, 5, 5, 5)
                };

                var classificationLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                classificationLayout.Children.Add(CreateDetailLabel("Classification :", "Classification"));
                detailsLayout.Children.Add(classificationLayout);

                var mediaLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                var mediaLabel = CreateDetailLabel("Media :", "Media");
                mediaLabel.Margin = new Thickness(0, 10, 0, 0);
                mediaLayout.Children.Add(mediaLabel);
                detailsLayout.Children.Add(mediaLayout);

                var barcodeLabel = CreateDetailLabel("Barcode :", "CopyBarcode");
                barcodeLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                barcodeLabel.HorizontalTextAlignment = TextAlignment.Start;
                barcodeLabel.Margin = new Thickness(0, 10, 0, 0);
                detailsLayout.Children.Add(barcodeLabel);

                var dueDateLabel = CreateDetailLabel("Due Date :", "DueDate");
                dueDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                dueDateLabel.HorizontalTextAlignment = TextAlignment.Start;
                dueDateLabel.Margin = new Thickness(0, 10, 0, 0);
                detailsLayout.Children.Add(dueDateLabel);

                var returnDateLabel = CreateDetailLabel("Return Date :", "ReturnDate");
                returnDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                returnDateLabel.HorizontalTextAlignment = TextAlignment.Start;
                returnDateLabel.Margin = new Thickness(0, 10, 0, 0);
                detailsLayout.Children.Add(returnDateLabel);

                detailsFrame.Content = detailsLayout;
                root.Children.Add(detailsFrame);

                return new ViewCell { View = root };
            });
        }
    }
}
