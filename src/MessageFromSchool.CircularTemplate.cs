/*
 * Builds, in code, the list-row template for a school circular: a rounded bordered card with
 * title, brief, date and two underlined, tappable counters for attachments and links, wrapped in a
 * padded ViewCell. Colors, styles and converters come from the page's Resources by key, so each
 * key must be defined when a row is built. Text and visibility bind to the row's own item, while
 * taps go to commands on the page's BindingContext, reached through the element named
 * "MessagePage", with the row's item passed as the command parameter.
 */
using System;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFromSchool : ContentPageBase<MessageFromSchoolForm>
    {
        public MessageFromSchool()
        {
            // Loads the page's XAML; the template below reads this page's Resources and looks up
            // named elements with FindByName, so it depends on this having run.
            InitializeComponent();
        }

        /// <summary>
        /// The lambda runs once per created cell, so each row gets fresh controls, bindings and
        /// gesture recognizers, and resource lookups happen at cell creation rather than when this
        /// method is called.
        /// </summary>
        public DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                Frame border = new Frame
                {
                    BorderColor = (Color)this.Resources["BorderColor"],
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    HasShadow = false,
                    CornerRadius = 5,
                    Padding = new Thickness(10, 5, 10, 5)
                };

                Grid Grid1 = new Grid
                {
                    RowSpacing = 2,
                    ColumnSpacing = 15,
                    Margin = new Thickness(0, 5, 5, 0)
                };
                // Four auto-height rows: title, brief, date, then the attachments and links
                // counters sharing the last row.
                Grid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                Grid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                Grid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                Grid1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                // Star widths split the space left after the 15-unit column spacing 60/40; with
                // 315 units of width, 300 remain, giving 180 and 120.
                Grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.600, GridUnitType.Star) });
                Grid1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.400, GridUnitType.Star) });

                Label lblTitle = new Label
                {
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = Resources["TitleLabelStyle"] as Style
                };
                lblTitle.SetBinding(Label.TextProperty, "CircularTitle");
                Grid.SetRow(lblTitle, 0);
                Grid.SetColumn(lblTitle, 0);
                // Title spans both columns and is cut to one line with a trailing ellipsis.
                Grid.SetColumnSpan(lblTitle, 2);

                Grid1.Children.Add(lblTitle);

                Label lblDescription = new Label
                {
                    MaxLines = 3,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = Resources["DescriptionLabelStyle"] as Style
                };
                lblDescription.SetBinding(Label.TextProperty, "CircularBrief");
                Grid.SetRow(lblDescription, 1);

                // Visibility follows the same CircularBrief value through the VisiblityConverter
                // resource, so the brief shows or hides per item.
                lblDescription.SetBinding(Label.IsVisibleProperty, new Binding("CircularBrief", converter: this.Resources["VisiblityConverter"] as Xamarin.Forms.IValueConverter));

                Grid.SetColumn(lblDescription, 0);
                Grid.SetColumnSpan(lblDescription, 2);
                Grid1.Children.Add(lblDescription);

                Label lblDate = new Label
                {
                    Style = Resources["DateLabelStyle"] as Style
                };
                lblDate.SetBinding(Label.TextProperty, "FormattedCircularDate");
                Grid.SetRow(lblDate, 2);
                Grid.SetColumn(lblDate, 0);
                Grid.SetColumnSpan(lblDate, 2);
                Grid1.Children.Add(lblDate);

                Label lblFilesCount = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(lblFilesCount, 3);
                Grid.SetColumn(lblFilesCount, 0);
                // Shown or hidden by the attachment count through the intToBoolValueConverter
                // resource.
                lblFilesCount.SetBinding(Label.IsVisibleProperty, new Binding("AttachmentList.Count", converter: this.Resources["intToBoolValueConverter"] as Xamarin.Forms.IValueConverter));

                Span spAttachmentHeader = new Span();
                // The count is formatted into the text, so three attachments read "Attachments
                // (3)".
                spAttachmentHeader.SetBinding(Span.TextProperty, new Binding("AttachmentList.Count", stringFormat: "Attachments ({0})"));
                spAttachmentHeader.TextColor = (Color)Resources["LightGrayColor"];
                spAttachmentHeader.SetValue(Span.TextDecorationsProperty, TextDecorations.Underline);
                // Span.FontSize takes a number, so the named size "Small" is converted to the
                // platform's double value.
                spAttachmentHeader.FontSize = (double)new Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Small");

                TapGestureRecognizer onTapCategoryGesture = new TapGestureRecognizer();
                // The Source is the page element, not the row, so the path resolves on the page's
                // BindingContext rather than on the item.
                onTapCategoryGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this.FindByName("MessagePage"), Path = "BindingContext.AttachmentClickCommand" });
                // Path "." passes the row's own item to the command so it knows which circular was
                // tapped.
                onTapCategoryGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
                spAttachmentHeader.GestureRecognizers.Add(onTapCategoryGesture);

                FormattedString formattedStringAttachments = new FormattedString();
                formattedStringAttachments.Spans.Add(spAttachmentHeader);
                // The recognizer sits on the span, so only the underlined text reacts to taps.
                lblFilesCount.FormattedText = formattedStringAttachments;
                Grid1.Children.Add(lblFilesCount);

                Label lblRedirectUrl = new Label();
                Grid.SetRow(lblRedirectUrl, 3);
                Grid.SetColumn(lblRedirectUrl, 1);
                lblRedirectUrl.HorizontalOptions = LayoutOptions.EndAndExpand;
                lblRedirectUrl.VerticalOptions = LayoutOptions.StartAndExpand;
                // Links use the item's WebsiteLinksCount number instead of a collection's Count,
                // but the same converter decides visibility.
                lblRedirectUrl.SetBinding(Label.IsVisibleProperty, new Binding("WebsiteLinksCount", converter: this.Resources["intToBoolValueConverter"] as Xamarin.Forms.IValueConverter));

                Span spLinksHeader = new Span();
                spLinksHeader.SetBinding(Span.TextProperty, new Binding("WebsiteLinksCount", stringFormat: "Links ({0})"));
                spLinksHeader.TextColor = (Color)this.Resources["LightGrayColor"];
                spLinksHeader.SetValue(Span.TextDecorationsProperty, TextDecorations.Underline);
                spLinksHeader.FontSize = (double)new Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Small");

                TapGestureRecognizer onTapLinksGesture = new TapGestureRecognizer();
                // Same page-level routing as attachments, but to LinksClickCommand.
                onTapLinksGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this.FindByName("MessagePage"), Path = "BindingContext.LinksClickCommand" });
                onTapLinksGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
                spLinksHeader.GestureRecognizers.Add(onTapLinksGesture);

                FormattedString formattedStringLinks = new FormattedString();
                formattedStringLinks.Spans.Add(spLinksHeader);
                lblRedirectUrl.FormattedText = formattedStringLinks;
                Grid1.Children.Add(lblRedirectUrl);

                border.Content = Grid1;

                StackLayout stackLayout = new StackLayout
                {
                    Padding = new Thickness(5, 5, 5, 5)
                };
                // The outer 5-unit padding leaves a gap around each card so neighbouring rows
                // don't touch.
                stackLayout.Children.Add(border);

                // A ViewCell is returned because the template's product must be a cell wrapping
                // the row's view.
                return new ViewCell { View = stackLayout };
            });
        }
    }
}
