/*
 * Builds, in code, the list-item cell for this page. Each item shows a bordered header frame
 * (title, user name and an arrow image) above a bordered detail frame (data text, date, course and
 * an attachments link). Every label and image binds to a property of the item the cell is showing.
 * The two tap gestures send that item to commands on the BindingContext of attendancePageFilter.
 * Styles, colours and converters come from FindResource, which checks the page's own resources
 * first and then the application's.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Resources;
public partial class FilterResources
{
    /// <summary>
    /// Page-level Resources take precedence, so a key defined both here and in the application
    /// resolves to the page's value. A key found in neither returns null. Casting null to Style or
    /// IValueConverter yields null, but unboxing null into the Color struct throws, so
    /// "BorderColor" must exist somewhere.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            return appValue;
        return null;
    }

    /// <summary>
    /// Builds one new visual tree per call, so any caller that passes this as a cell factory gets
    /// an independent set of controls for each item.
    /// </summary>
    private ViewCell LoadResourceItemTemplate()
    {
        var headerTap = new TapGestureRecognizer();
        // The binding source is attendancePageFilter rather than the cell, so the command comes
        // from that element's BindingContext while the parameter binding below still resolves
        // against the item.
        headerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ArrowClickedCommand", source: attendancePageFilter));
        // "." binds to the cell's whole BindingContext, so the command receives the item object
        // itself rather than one of its properties.
        headerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

        var headerGrid = new Grid
        {
            RowSpacing = 4d,
            Padding = new Thickness(5d, 2d, 5d, 5d)
        };
        headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        // The star values only matter as a ratio. At 200 units of width the columns get 90 and 110
        // before padding and spacing are taken out.
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) });

        var titleLabel = new Label
        {
            Style = (Style)FindResource("TitleLabelStyle"),
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
        Grid.SetRow(titleLabel, 0);
        // Spanning both columns lets a long title use the full width instead of wrapping inside
        // the 45% column.
        Grid.SetColumnSpan(titleLabel, 2);
        Grid.SetColumn(titleLabel, 0);
        headerGrid.Children.Add(titleLabel);

        var arrowImage = new CachedImage
        {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Scale = 0.8
        };
        arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
        // The arrow shares row 1 with the user name, which spans both columns. The arrow sits only
        // in the right column and is pushed to its end, so the two overlap in that column.
        Grid.SetRow(arrowImage, 1);
        Grid.SetColumn(arrowImage, 1);
        headerGrid.Children.Add(arrowImage);

        var userNameLabel = new Label
        {
            Margin = new Thickness(0d, 0d, 0d, 0d),
            Style = (Style)FindResource("DescriptionLabelStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        userNameLabel.SetBinding(Label.TextProperty, new Binding("UserName"));
        Grid.SetRow(userNameLabel, 1);
        Grid.SetColumnSpan(userNameLabel, 2);
        Grid.SetColumn(userNameLabel, 0);
        headerGrid.Children.Add(userNameLabel);

        var headerFrame = new Frame
        {
            CornerRadius = 5f,
            HasShadow = false,
            BorderColor = (Color)FindResource("BorderColor"),
            Padding = new Thickness(5d),
            IsClippedToBounds = true,
            Content = headerGrid
        };
        // The recognizer goes on the frame, so a tap anywhere in the header, not just on the
        // arrow, runs ArrowClickedCommand.
        headerFrame.GestureRecognizers.Add(headerTap);

        var detailGrid = new Grid
        {
            RowSpacing = 5d,
            ColumnSpacing = 5d,
            Padding = new Thickness(5d, 2d, 5d, 5d)
        };
        detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.45, GridUnitType.Star) });
        detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) });

        var dataLabel = new Label
        {
            Style = (Style)FindResource("DateLabelStyle"),
            Margin = new Thickness(-2d, 0d, 0d, 5d),
            Padding = new Thickness(0d),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        dataLabel.SetBinding(Label.TextProperty, new Binding("Data", converter: (IValueConverter)FindResource("HtmlTagRemoverConverter")));
        // Data is bound twice, once through a converter for the text and once through another for
        // visibility.
        dataLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data", converter: (IValueConverter)FindResource("VisiblityConverter")));
        Grid.SetRow(dataLabel, 0);
        Grid.SetColumn(dataLabel, 0);
        Grid.SetColumnSpan(dataLabel, 2);
        detailGrid.Children.Add(dataLabel);

        var dateLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0d, -10d, 0d, 0d),
            Padding = new Thickness(0d, 0d, 0d, 0d)
        };
        // Grid attached properties are ordinary bindable-property values, so setting them before
        // the layout is added to detailGrid still places it in row 1.
        Grid.SetRow(dateLayout, 1);
        Grid.SetColumn(dateLayout, 0);
        Grid.SetColumnSpan(dateLayout, 2);
        dateLayout.Children.Add(new Label
        {
            Text = "Date :",
            Style = (Style)FindResource("TitleLabelStyle")
        });
        var dateLabel = new Label
        {
            Margin = new Thickness(5d, 0d, 0d, 0d),
            Style = (Style)FindResource("DescriptionLabelStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        dateLabel.SetBinding(Label.TextProperty, new Binding("Date"));
        dateLayout.Children.Add(dateLabel);
        detailGrid.Children.Add(dateLayout);

        var courseLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0d, 0d, 0d, 0d),
            Padding = new Thickness(0d, 0d, 0d, 0d)
        };
        Grid.SetRow(courseLayout, 2);
        Grid.SetColumn(courseLayout, 0);
        Grid.SetColumnSpan(courseLayout, 2);
        // The whole course row, caption included, is shown or hidden by IsCourseVisible.
        courseLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourseVisible"));
        courseLayout.Children.Add(new Label
        {
            Text = "Course :",
            Style = (Style)FindResource("TitleLabelStyle")
        });
        var courseLabel = new Label
        {
            Margin = new Thickness(5d, 0d, 0d, 0d),
            Style = (Style)FindResource("DescriptionLabelStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand
        };
        courseLabel.SetBinding(Label.TextProperty, new Binding("CurriculumName"));
        courseLayout.Children.Add(courseLabel);
        detailGrid.Children.Add(courseLayout);

        var attachmentLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)FindResource("TitleLabelStyle"),
            TextDecorations = TextDecorations.Underline,
            FontAttributes = FontAttributes.Bold
        };
        Grid.SetRow(attachmentLabel, 3);
        Grid.SetColumn(attachmentLabel, 0);
        // With no column span, this label stays in the left 45% column of row 3.
        attachmentLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentFileList.Count", converter: (IValueConverter)FindResource("IntToBoolValueConverter")));
        // The same count drives both bindings. A list of three files reads "Attachments (3)", and
        // IntToBoolValueConverter decides visibility from that number.
        attachmentLabel.SetBinding(Label.TextProperty, new Binding("AttachmentFileList.Count", stringFormat: "Attachments ({0})"));
        var attachmentTap = new TapGestureRecognizer();
        attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: attendancePageFilter));
        attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        attachmentLabel.GestureRecognizers.Add(attachmentTap);
        detailGrid.Children.Add(attachmentLabel);

        var detailFrame = new Frame
        {
            CornerRadius = 5f,
            HasShadow = false,
            BorderColor = (Color)FindResource("BorderColor"),
            Padding = new Thickness(5d),
            IsClippedToBounds = true,
            Content = detailGrid
        };
        // Only the detail frame is bound to DescriptionVisibility, so the header stays visible
        // while the details are shown or hidden.
        detailFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DescriptionVisibility"));

        var rootLayout = new StackLayout
        {
            Padding = new Thickness(5d)
        };
        rootLayout.Children.Add(headerFrame);
        rootLayout.Children.Add(detailFrame);

        // The header frame is added before the detail frame, so it always appears above it in the
        // vertical stack.
        return new ViewCell { View = rootLayout };
    }
}
