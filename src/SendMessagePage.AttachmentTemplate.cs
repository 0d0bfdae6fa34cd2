/*
 * Builds in code the list-cell template for one attachment. It is a two-column grid with a file
 * icon and the file name on the left, both bound to the item's FileName, and a delete icon on the
 * right. Converters, colors and styles are looked up at build time, first in the elements held in
 * parentValues and then in the application resources. Tapping the delete icon runs a command from
 * the page's binding context and passes the attachment item itself.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms;
using System.Linq;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views
{
    public partial class SendMessagePage : ContentPageBase<SendMessageForm>
    {
        private sealed partial class AttachmentTemplateLoader
        {
            /// <summary>
            /// Must be set before LoadDataTemplate runs, because both FindResource and the delete
            /// binding read it; a null array would make OfType throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var grid = new Xamarin.Forms.Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 8, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // Star widths of 0.8 and 0.2 split the row 4:1, so the file info gets four fifths
                // of the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

                var fileLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Spacing = 0
                };
                Xamarin.Forms.Grid.SetRow(fileLayout, 0);
                Xamarin.Forms.Grid.SetColumn(fileLayout, 0);

                var fileIcon = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10, 0, 0, 0),
                    DownsampleToViewSize = true
                };
                // The icon's image is chosen by the converter from the file name; if the key is
                // not found, the binding is created with no converter.
                fileIcon.SetBinding(CachedImage.SourceProperty, new Binding("FileName", converter: (IValueConverter)FindResource("AttachmentFileToImageSourceConverter")));
                fileLayout.Children.Add(fileIcon);

                var fileNameLabel = new Label();
                fileNameLabel.SetBinding(Label.TextProperty, "FileName");
                // Unboxing to Color throws if FindResource returns null, so this key must exist
                // somewhere in the resource chain.
                fileNameLabel.TextColor = (Color)FindResource("GrayTextColor");
                fileNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                fileNameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                fileNameLabel.Margin = new Thickness(5, 0, 0, 0);
                fileNameLabel.Style = (Style)FindResource("AttachmentTextStyle");
                fileLayout.Children.Add(fileNameLabel);
                grid.Children.Add(fileLayout);

                var deleteIcon = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    WidthRequest = 24,
                    HeightRequest = 24,
                    Aspect = Aspect.AspectFit,
                    DownsampleToViewSize = true,
                    Source = "delete_bin_icon.png"
                };
                Xamarin.Forms.Grid.SetRow(deleteIcon, 0);
                Xamarin.Forms.Grid.SetColumn(deleteIcon, 1);

                var deleteTap = new TapGestureRecognizer();
                // The command lives on the page's view model, not on the attachment, so the
                // binding's source is the first SendMessagePage in parentValues and the path goes
                // through its BindingContext.
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteAttachmentClickCommand", source: parentValues.OfType<SendMessagePage>().FirstOrDefault()));
                // The path "." binds the parameter to the attachment item, so the command knows
                // which entry to remove.
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                deleteIcon.GestureRecognizers.Add(deleteTap);
                grid.Children.Add(deleteIcon);

                var cell = new ViewCell { View = grid };
                return cell;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first match, so earlier elements take
            /// precedence over later ones and over application resources; returns null when no
            /// dictionary holds the key.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    // An element's Resources may be null, so it is checked before the lookup.
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                return null;
            }
        }
    }
}
