/*
 * Builds, in code, the list cell for one current loan. The cell has a fixed-height header row with
 * the title and an arrow image, and a details frame below it with classification, media, barcode
 * and due date. Every value comes from bindings to the row's binding context, and the details
 * frame shows or hides only through its DetailsVisibility binding. Taps on the header, the arrow's
 * container or the arrow each run the page view model's expand/collapse command with the row item
 * as parameter. Styles and colors come from application resources by key, so those keys must exist
 * before the template is built.
 */
using FFImageLoading.Forms;
using pelriTia.MobileApp.Forms.UserModules.Library;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Library;

public partial class LibraryPage : ContentPageBase<LibraryForm>{





    #region Local DataTemplates
    /// <summary>
    /// Gets a list view data template.
    /// </summary>
    /// <returns>The list data template.</returns>
    private object LoadDataTemplate()
    {
        // Gives each tapped view its own recognizer. The command binding uses the page as source,
        // so "BindingContext.CurrentExpandCollapseClickCommand" resolves on the page's context and
        // not on the row item. The "." parameter binding passes the row item itself.
        TapGestureRecognizer CreateExpandCollapseTapGesture()
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CurrentExpandCollapseClickCommand", source: this));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tapGesture;
        }

        // Combines a fixed title span, a single-space span and a value span bound to valuePath on
        // the row item. For example, ("Due Date :", "DueDate") renders "Due Date : " followed by
        // the bound DueDate value.
        FormattedString CreateFormattedText(string title, string valuePath)
        {
            // The value span gets its style here, while its text comes only from the binding
            // below. The title span is styled separately with TitleLabelStyle.
            var valueSpan = new Span{ Style = (Style)Application.Current!.Resources["DescriptionLabelStyle"]};
            valueSpan.SetBinding(Span.TextProperty, valuePath);

            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span{ Text = title, Style = (Style)Application.Current.Resources["TitleLabelStyle"]});
            formattedString.Spans.Add(new Span{ Text = " " });
            formattedString.Spans.Add(valueSpan);
            return formattedString;
        }

        ViewCell viewCell = new ViewCell();

        // One line with tail truncation keeps long titles from growing past the header frame's
        // 40-unit height request.
        var titleLabel = new Label{ Style = (Style)Application.Current!.Resources["TitleLabelStyle"], MaxLines=1, LineBreakMode=LineBreakMode.TailTruncation, HorizontalOptions=LayoutOptions.StartAndExpand, VerticalOptions=LayoutOptions.Center };
        titleLabel.SetBinding(Label.TextProperty, "Title");

        // The arrow carries its own tap recognizer, in addition to the ones on its container and
        // on the header frame.
        var arrowImage = new CachedImage()
        {
            Margin=new Thickness(10, 0, 10, 0),
            HorizontalOptions=LayoutOptions.EndAndExpand,
            VerticalOptions=LayoutOptions.CenterAndExpand,
            Scale=0.8,
            IsVisible=true,
            GestureRecognizers = {
                CreateExpandCollapseTapGesture(),
            },
        };
        // The arrow's image source is bound, so whatever ArrowImageSource holds decides which
        // arrow is shown.
        arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");

        // Sits on the same row as the classification text, right-aligned in red, beside the
        // "Classification :" label.
        var groupNameLabel = new Label
        {
            TextColor = Color.Red,
            Style = (Style)Application.Current.Resources["DescriptionLabelStyle"],
            HorizontalOptions = LayoutOptions.EndAndExpand,
            HorizontalTextAlignment = TextAlignment.End,
        };
        groupNameLabel.SetBinding(Label.TextProperty, "GroupName");
        // The group name is shown only while IsOverDue is true; otherwise it takes no space in the
        // row.
        groupNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsOverDue");

        var detailsFrame = new Frame
        {
            CornerRadius = 5,
            HasShadow = false,
            BorderColor = (Color)Application.Current.Resources["BorderColor"],
            Padding = new Thickness(5),
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(5, 5, 5, 5),
                Children = {

                    new StackLayout{
                        // Zero spacing keeps the classification text and the overdue group name
                        // tight in one row.
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0,
                        Children = {
                            new Label{ FormattedText = CreateFormattedText("Classification :", "Classification") },
                            groupNameLabel,
                        }
                    },

                    new StackLayout{
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 5,
                        Children = {
                            new Label{ Margin = new Thickness(0, 10, 0, 0), FormattedText = CreateFormattedText("Media :", "Media") },
                        }
                    },

                    new Label{
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.Start,
                        Margin = new Thickness(0, 10, 0, 0),
                        FormattedText = CreateFormattedText("Barcode :", "CopyBarcode"),
                    },

                    new Label{
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.Start,
                        Margin = new Thickness(0, 10, 0, 0),
                        FormattedText = CreateFormattedText("Due Date :", "DueDate"),
                    },
                }
            }
        };
        // This binding alone controls whether the details appear. The tap command only affects it
        // by changing DetailsVisibility on the row item.
        detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

        viewCell.View = new StackLayout
        {
            Padding = new Thickness(10, 5, 10, 0),
            Children =
                {
                    new Frame
                    {
                        // The header is clipped to its bounds so content stays inside the 40-unit
                        // height. Its tap recognizer makes the whole header a tap target.
                        CornerRadius = 5,
                        HasShadow = false,
						BorderColor = (Color)Application.Current.Resources["BorderColor"],
                        Padding=new Thickness(6),
                        HeightRequest=40,
                        IsClippedToBounds=true,
                        GestureRecognizers = {
                            CreateExpandCollapseTapGesture(),
                        },
                        Content = new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                titleLabel,

                                new StackLayout()
                                {
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    GestureRecognizers = {
                                        CreateExpandCollapseTapGesture(),
                                    },
                                    Children =
                                    {
                                        arrowImage
                                    }
                                },
                            }
                        }
                    },

                    detailsFrame,
				}
		};

        // The cell is returned as object, and its bindings resolve against whatever BindingContext
        // the list later assigns to it.
        return viewCell;
    }
    #endregion

}
