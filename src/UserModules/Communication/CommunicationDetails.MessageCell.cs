/*
 * Builds, in code, the list cell that shows one message. It is a white grid with stacked rows:
 * subject, a header with a status icon, the sender and a reply button, then recipient, date, HTML
 * body, an attachments heading, a nested attachment list and a separator. Each element binds to a
 * property of the message item that becomes the cell's BindingContext. The reply taps instead bind
 * through the page's own BindingContext to reach ReplyIconTappedCommand, and pass the message item
 * as the parameter. Converters, colors and styles come from GetResource, and attachment rows are
 * built by CreateAttachmentCell.
 */
namespace pelriTia.MobileApp.Views.UserModules.Communication;
using pelriTia.Common.Framework;
using pelriTia.Common.Framework.Services;
using pelriTia.Common.Framework.Utilities;
using pelriTia.MobileApp.Services;
using pelriTia.MobileApp.ViewModels.Communication;
using pelriTia.MobileApp.Views.MobilePage;
using pelriTia.MobileApp.Views.UserModules.EntityProfile.MyProfile;
using Microsoft.Maui.ApplicationModel;

using FFImageLoading.Maui;
using Microcharts.Maui;
using SkiaSharp.Views.Maui.Controls;
using SkiaSharp;
using System.Text.Json;


using pelriTia.Common.ViewModels.Provisions;

 

public partial class CommunicationDetails : ContentPage
{

	public CommunicationDetails()
	{
		// Loads the page's markup, including any resources it declares, which GetResource checks
		// first; resource lookups made before this call would not see them.
		InitializeComponent();
    }

    /// <summary>
    /// Looks up a resource by key, first in the page's own dictionary and then in the
    /// application's, returning null when neither has it. Callers cast the result, so a missing key
    /// gives a null converter, color or style, while a value of the wrong type throws
    /// InvalidCastException at the cast.
    /// </summary>
    private object GetResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        // Application.Current is checked for null before its dictionary is read, so the fallback
        // cannot dereference a missing application.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Each call builds a new, separate element tree wrapped in a ViewCell; nothing here is shared
    /// between cells.
    /// </summary>
    private ViewCell CreateMessageCell()
    {
        // Rows 0 to 6 size to their content, row 7 takes whatever height is left, and row 8 is
        // fixed at one unit.
        var cellGrid = new Grid
        {
            BackgroundColor = Colors.White,
            Padding = new Thickness(10, 5, 10, 5),
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(new GridLength(1))
            }
        };

        var subjectLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            FontFamily = "",
            TextColor = Color.FromArgb("#707070"),
            VerticalTextAlignment = TextAlignment.Start,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start,
            Margin = new Thickness(0, 5, 0, 0)
        };
        subjectLabel.SetBinding(Label.TextProperty, "MessageSubject");
        // Grid.Add takes the column before the row, so this places the subject at column 0, row 0.
        cellGrid.Add(subjectLabel, 0, 0);

        // Three columns: the status icon and reply button keep their natural widths, and the
        // sender name in the star column takes the width between them.
        var headerGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };

        var statusImage = new CachedImage
        {
            Margin = new Thickness(0, 0, 2, 0),
            Scale = 0.4
        };
        // The icon's image is chosen by the converter from IsPending, while its visibility is
        // bound separately to IsSentMessageDetailsIconVisible, so the two can change
        // independently.
        statusImage.SetBinding(CachedImage.SourceProperty, new Binding("IsPending", converter: (IValueConverter)GetResource("SentMessageStatusToIconConverter")));
        statusImage.SetBinding(VisualElement.IsVisibleProperty, "IsSentMessageDetailsIconVisible");
        headerGrid.Add(statusImage, 0, 0);

        var senderLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontFamily = "",
            Margin = new Thickness(0, 0, 0, 0),
            TextColor = (Color)GetResource("LightGrayColor"),
            Style = (Style)GetResource("DescriptionLabelStyle"),
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start
        };
        senderLabel.SetBinding(Label.TextProperty, "SenderName");
        headerGrid.Add(senderLabel, 1, 0);

        var replyFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 0,
            BorderColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HasShadow = false,
            Margin = new Thickness(0, 0, 0, 0),
            BackgroundColor = Colors.Transparent
        };
        var frameTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        // The binding source is the page, not the cell, because the cell's BindingContext is the
        // message item; the path then walks into the page's BindingContext to find the command.
        frameTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ReplyIconTappedCommand", source: this));
        // The "." path binds the parameter to the cell's whole BindingContext, so the command
        // receives the message item itself.
        frameTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        replyFrame.GestureRecognizers.Add(frameTapGesture);

        var replyImage = new CachedImage
        {
            Source = "reply_all_button",
            Scale = 0.3,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 0, 0)
        };
        // The image carries its own recognizer identical to the frame's, so a tap on the image or
        // on the frame around it goes to the same command with the same parameter.
        var imageTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        imageTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ReplyIconTappedCommand", source: this));
        imageTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        replyImage.GestureRecognizers.Add(imageTapGesture);
        replyFrame.Content = replyImage;
        headerGrid.Add(replyFrame, 2, 0);

        cellGrid.Add(headerGrid, 0, 1);

        var receiverSpan = new Span
        {
            Style = (Style)GetResource("DescriptionLabelStyle")
        };
        // The format is applied to the span's text, so a ReceiverName of "X" shows as "To: X".
        receiverSpan.SetBinding(Span.TextProperty, new Binding("ReceiverName", stringFormat: "To: {0}"));
        var receiverLabel = new Label
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetResource("DescriptionLabelStyle"),
            Margin = new Thickness(0, 5, 0, 0),
            FormattedText = new FormattedString { Spans = { receiverSpan } }
        };
        cellGrid.Add(receiverLabel, 0, 2);

        var dateSpan = new Span
        {
            Style = (Style)GetResource("DescriptionLabelStyle")
        };
        // Same pattern as the recipient line, so a SentDateFormatted of "X" shows as "Date: X".
        dateSpan.SetBinding(Span.TextProperty, new Binding("SentDateFormatted", stringFormat: "Date: {0}"));
        var dateLabel = new Label
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetResource("DescriptionLabelStyle"),
            Margin = new Thickness(0, 5, 0, 0),
            FormattedText = new FormattedString { Spans = { dateSpan } }
        };
        cellGrid.Add(dateLabel, 0, 3);

        // TextType.Html makes the label render MessageText as HTML markup rather than as literal
        // text.
        var messageLabel = new Label
        {
            Style = (Style)GetResource("DescriptionLabelStyle"),
            Margin = new Thickness(0, 5, 0, 0),
            FontSize = 15,
            TextType = TextType.Html
        };
        messageLabel.SetBinding(Label.TextProperty, "MessageText");
        cellGrid.Add(messageLabel, 0, 4);

        var attachmentsLabel = new Label
        {
            Text = "Attachments",
            Style = (Style)GetResource("TitleLabelStyle"),
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Margin = new Thickness(0, 5, 0, 0),
            FontAttributes = FontAttributes.Bold
        };
        // The heading and the attachment list use the same converter, source and parameter, so
        // they always show or hide together.
        attachmentsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)GetResource("IntToBoolValueConverter"), converterParameter: "attachmentVisibility"));
        cellGrid.Add(attachmentsLabel, 0, 5);

        var attachmentListView = new ListView
        {
            HasUnevenRows = true,
            Margin = new Thickness(0, 0, 0, 10),
            SelectionMode = ListViewSelectionMode.None,
            BackgroundColor = (Color)GetResource("ListViewBackgroundColor"),
            SeparatorVisibility = SeparatorVisibility.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never
        };
        attachmentListView.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)GetResource("IntToBoolValueConverter"), converterParameter: "attachmentVisibility"));
        // The attachment rows come from the item's BindableAttachmentList, and each row is built
        // by CreateAttachmentCell.
        attachmentListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("BindableAttachmentList", BindingMode.TwoWay));
        // The nested list's height is taken from the item's AttachmentListViewHeight; nothing here
        // computes it from the rows.
        attachmentListView.SetBinding(VisualElement.HeightRequestProperty, "AttachmentListViewHeight");
        attachmentListView.ItemTemplate = new DataTemplate(CreateAttachmentCell);
        cellGrid.Add(attachmentListView, 0, 6);

        var separator = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.LightGray
        };
        cellGrid.Add(separator, 0, 7);

        // The grid becomes the ViewCell's view, which is the form a ListView item template
        // supplies.
        return new ViewCell { View = cellGrid };
    }
}
