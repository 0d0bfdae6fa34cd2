/*
 * Builds in code the row layout for one resource item: a ViewCell that stacks two bordered cards.
 * The upper card shows the item's Title, UserName and an arrow image, and a tap anywhere on it
 * runs ArrowClickedCommand. The lower card shows the item's Data text, Date, CurriculumName and an
 * attachment count; tapping the count runs AttachmentClickCommand. Display bindings resolve
 * against the row's own BindingContext, while both commands are reached through the stored page's
 * BindingContext. Styles, colors and converters are looked up in Application.Current.Resources as
 * each view is built, so every key used here must already be registered or the lookup throws.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources
{

    public partial class ParentStudentResourcesPage
    {

        private sealed partial class AttachmentTemplateSelector
        {
            /// <summary>
            /// The page whose BindingContext holds the commands. Inside a cell the BindingContext
            /// is the row item, so the commands have to be reached through this reference.
            /// </summary>
            private readonly ParentStudentResourcesPage resourcesPage;

            public AttachmentTemplateSelector(ParentStudentResourcesPage resourcesPage)
            {
                this.resourcesPage = resourcesPage;
            }

            /// <summary>
            /// Each call builds a new, unshared tree of views and returns it as a ViewCell typed as
            /// object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Folder card
                var folderTap = new TapGestureRecognizer();
                // The binding source is the page, so the path walks from the page to its
                // BindingContext and reads ArrowClickedCommand there. If that context has no such
                // property, the tap does nothing.
                folderTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ArrowClickedCommand", source: resourcesPage));
                // The path "." passes the whole row item as the command parameter, not one of its
                // properties.
                folderTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var titleLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "FASolid",
                    Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                // The title spans both columns of row 0, so it can use the full card width.
                Grid.SetRow(titleLabel, 0);
                Grid.SetColumnSpan(titleLabel, 2);
                Grid.SetColumn(titleLabel, 0);

                var arrowImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Scale = 0.8
                };
                arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");
                // The arrow shares row 1 with userNameLabel, which spans both columns.
                // EndAndExpand pushes the image to the right edge of column 1.
                Grid.SetRow(arrowImage, 1);
                Grid.SetColumn(arrowImage, 1);

                var userNameLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                userNameLabel.SetBinding(Label.TextProperty, "UserName");
                Grid.SetRow(userNameLabel, 1);
                Grid.SetColumnSpan(userNameLabel, 2);
                Grid.SetColumn(userNameLabel, 0);

                // Star widths split the space in proportion. For example, 300 units of free width
                // give column 0 135 units and column 1 165 units.
                var folderGrid = new Grid
                {
                    RowSpacing = 4,
                    Padding = new Thickness(5, 2, 5, 5),
                    RowDefinitions = {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) }
                    }
                };
                folderGrid.Children.Add(titleLabel);
                folderGrid.Children.Add(arrowImage);
                folderGrid.Children.Add(userNameLabel);

                var folderFrame = new Frame
                {
                    CornerRadius = 5,
                    HasShadow = false,
                    BorderColor = (Color)Application.Current.Resources["BorderColor"],
                    Padding = 5,
                    IsClippedToBounds = true,
                    Content = folderGrid
                };
                // The recognizer sits on the frame, so a tap anywhere on the folder card fires the
                // command.
                folderFrame.GestureRecognizers.Add(folderTap);

                // Description card
                var descriptionLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["DateLabelStyle"],
                    Margin = new Thickness(-2, 0, 0, 5),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "FASolid"
                };
                // Data is bound twice. The text goes through HtmlTagRemoverConverter, and the
                // visibility goes through the resource keyed "VisiblityConverter", spelled as it
                // stands in the resources.
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Data", converter: (IValueConverter)Application.Current.Resources["HtmlTagRemoverConverter"]));
                descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data", converter: (IValueConverter)Application.Current.Resources["VisiblityConverter"]));
                Grid.SetRow(descriptionLabel, 0);
                Grid.SetColumn(descriptionLabel, 0);
                Grid.SetColumnSpan(descriptionLabel, 2);

                var dateValueLabel = new Label
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                dateValueLabel.SetBinding(Label.TextProperty, "Date");

                var dateLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = {
                        new Label
                        {
                            // This caption text is fixed; only the value label next to it is bound
                            // to the item.
                            Text = "Date :",
                            Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                            FontAttributes = FontAttributes.Bold,
                            FontFamily = "FASolid"
                        },
                        dateValueLabel
                    }
                };
                Grid.SetRow(dateLayout, 1);
                Grid.SetColumn(dateLayout, 0);
                Grid.SetColumnSpan(dateLayout, 2);

                var courseValueLabel = new Label
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                courseValueLabel.SetBinding(Label.TextProperty, "CurriculumName");

                var courseLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = {
                        new Label
                        {
                            Text = "Course :",
                            Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                            FontAttributes = FontAttributes.Bold,
                            FontFamily = "FASolid"
                        },
                        courseValueLabel
                    }
                };
                // The whole course row, caption included, follows the item's IsCourseVisible flag.
                // Its Auto-height row takes no space while hidden.
                courseLayout.SetBinding(VisualElement.IsVisibleProperty, "IsCourseVisible");
                Grid.SetRow(courseLayout, 2);
                Grid.SetColumn(courseLayout, 0);
                Grid.SetColumnSpan(courseLayout, 2);

                // File attachment
                var attachmentTap = new TapGestureRecognizer();
                attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: resourcesPage));
                attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var attachmentLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                    TextDecorations = TextDecorations.Underline,
                    FontAttributes = FontAttributes.Bold
                };
                // Both bindings read AttachmentFileList.Count. IntToBoolValueConverter turns the
                // count into visibility, and the format string turns a count of 3 into
                // "Attachments (3)". If the list is null, the path does not resolve and both
                // properties keep their defaults.
                attachmentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentFileList.Count", converter: (IValueConverter)Application.Current.Resources["IntToBoolValueConverter"]));
                attachmentLabel.SetBinding(Label.TextProperty, new Binding("AttachmentFileList.Count", stringFormat: "Attachments ({0})"));
                Grid.SetRow(attachmentLabel, 3);
                Grid.SetColumn(attachmentLabel, 0);
                // Only this label runs AttachmentClickCommand, not the whole card. It has no
                // column span, so its width is limited to column 0.
                attachmentLabel.GestureRecognizers.Add(attachmentTap);

                // The four Auto rows hold, in order, the description (0), date (1), course (2) and
                // attachment link (3). Each row is only as tall as its content.
                var descriptionGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 5,
                    Padding = new Thickness(5, 2, 5, 5),
                    RowDefinitions = {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) }
                    }
                };
                descriptionGrid.Children.Add(descriptionLabel);
                descriptionGrid.Children.Add(dateLayout);
                descriptionGrid.Children.Add(courseLayout);
                descriptionGrid.Children.Add(attachmentLabel);

                var descriptionFrame = new Frame
                {
                    CornerRadius = 5,
                    HasShadow = false,
                    BorderColor = (Color)Application.Current.Resources["BorderColor"],
                    Padding = 5,
                    IsClippedToBounds = true,
                    Content = descriptionGrid
                };
                // The whole lower card hides when the item's DescriptionVisibility is false. The
                // folder card has no visibility binding.
                descriptionFrame.SetBinding(VisualElement.IsVisibleProperty, "DescriptionVisibility");

                // The outer StackLayout puts the folder card above the description card with 5
                // units of padding around both.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = 5,
                        Children = {
                            folderFrame,
                            descriptionFrame
                        }
                    }
                };
            }
        }
    }
}
