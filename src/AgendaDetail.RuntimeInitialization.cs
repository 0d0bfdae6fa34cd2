/*
 * Builds the AgendaDetail page at runtime and creates attachment rows in code. The page's XAML is
 * loaded and the element named agendaDetailPage is captured. Each row binds its icon and label to
 * the item's FileName, looking up a converter and a style by key in the page resources and then in
 * the application resources. The row's delete tap calls a command on the page's view model and
 * passes the row's item. __InitComponentRuntime has to run before CreateAttachmentCell so that the
 * delete binding has its source page.
 */
using pelriTia.MobileApp.Forms;
using FFImageLoading.Forms;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class AgendaDetail : ContentPageBase<AgendaDetailForm>
    {
        private void __InitComponentRuntime()
        {
            Extensions.LoadFromXaml(this, typeof(AgendaDetail));
            // The captured field is used later as the explicit source for each row's delete
            // command binding.
            agendaDetailPage = this.FindByName<ContentPageBase<AgendaDetailForm>>("agendaDetailPage");
        }

        private object FindResource(string key)
        {
            // Page-level resources win over application-level ones. A key found in neither yields
            // null, and the casts at the call sites accept null, so the icon binding then runs
            // with no converter and the label keeps its default style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private ViewCell CreateAttachmentCell()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The star widths 0.8 and 0.2 give a 4:1 split, so the file info takes four fifths of
            // the row width and the delete icon one fifth.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            var fileInfo = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };
            Grid.SetRow(fileInfo, 0);
            Grid.SetColumn(fileInfo, 0);

            var fileIcon = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 20, 0),
                DownsampleToViewSize = true
            };
            fileIcon.SetBinding(CachedImage.SourceProperty,
                new Binding("FileName", converter: (IValueConverter)FindResource("AttachmentFileToImageSourceConverter")));
            fileInfo.Children.Add(fileIcon);

            var fileName = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = new Thickness(5, 0, 0, 0)
            };
            fileName.SetBinding(Label.TextProperty, "FileName");
            fileName.Style = (Style)FindResource("AttachmentTextStyle");
            fileInfo.Children.Add(fileName);

            grid.Children.Add(fileInfo);

            var deleteIcon = new CachedImage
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
            Grid.SetRow(deleteIcon, 0);
            Grid.SetColumn(deleteIcon, 1);

            var deleteTap = new TapGestureRecognizer();
            // A row's BindingContext is its attachment item, so the command path is resolved
            // against the page instead, reaching the page view model's command.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DeleteAttachmentClickCommand", source: agendaDetailPage));
            // The path "." passes the whole attachment item, not a single property, as the command
            // parameter.
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteIcon.GestureRecognizers.Add(deleteTap);

            grid.Children.Add(deleteIcon);

            return new ViewCell { View = grid };
        }
    }
}
