/*
 * Builds, in code, the list cell used to show each attachment on the complaint page. Each row
 * pairs a file-type icon and file name on the left with a delete icon on the right. The delete tap
 * runs a command found on the page's binding context and passes the row's own item to it. Styles
 * and the converter are looked up first in the page's resources and then in the application's.
 */
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using ReactiveUI.XamForms;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class RaiseComplaints : ContentPageBase<RaiseComplaintsForm>
    {
        /// <summary>
        /// A new DataTemplate is built each time this property is read, and the list calls
        /// CreateAttachmentCell whenever it needs a fresh cell.
        /// </summary>
        private DataTemplate AttachmentTemplate => new DataTemplate(CreateAttachmentCell);

        private ViewCell CreateAttachmentCell()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 10, 10, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The star weights 0.8 and 0.2 split the width 4:1. For example, about 300 units gives
            // roughly 240 to the name and 60 to the delete icon, before column spacing.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            var attachmentStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };
            Grid.SetRow(attachmentStack, 0);
            Grid.SetColumn(attachmentStack, 0);

            var attachmentImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 0, 0),
                DownsampleToViewSize = true
            };
            // The icon comes from the same FileName as the label, passed through the converter
            // resource, so the file type decides which image is shown.
            attachmentImage.SetBinding(CachedImage.SourceProperty,
                new Binding("FileName", converter: (IValueConverter)FindStaticResource("AttachmentFileToImageSourceConverter")));
            attachmentStack.Children.Add(attachmentImage);

            var attachmentName = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(5, 0, 0, 0),
                Style = (Style)FindStaticResource("AttachmentTextStyle")
            };
            attachmentName.SetBinding(Label.TextProperty, new Binding("FileName"));
            attachmentStack.Children.Add(attachmentName);

            grid.Children.Add(attachmentStack);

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
            // The cell's own binding context is the attachment item, so the command path is
            // resolved against raiseComplaintPage instead. The "." binding then passes that item
            // as the parameter, which tells the command which row to delete.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DeleteAttachmentClickCommand", source: raiseComplaintPage));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteImage.GestureRecognizers.Add(deleteTap);

            grid.Children.Add(deleteImage);

            return new ViewCell { View = grid };
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so an entry there takes precedence over an
            // application entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current?.Resources[key];
        }
    }
}
