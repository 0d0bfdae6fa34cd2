/*
 * Builds in code the list cell for one exam: a tappable header with date, time, curriculum names
 * and an arrow image, and a details frame with HTML requirements and an attachments list. Nearly
 * every value comes through bindings on the cell's binding context, which is the row item. The tap
 * command is the exception: it is bound through the `exam` element's context so that a page-level
 * command receives the tapped row. Styles, colours and converters are looked up by key, first in
 * the page's resources and then in the application's.
 */
using System.Reactive.Disposables;
using FFImageLoading.Forms;
using pelriTia.MobileApp.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Services;
using LabelHtml.Forms.Plugin.Abstractions;

namespace pelriTia.MobileApp.Views {
    public partial class ExamPage : ContentPageBase<ExamForm> {

        private ViewCell CreateExamCell() {
            var arrowTap = new TapGestureRecognizer();
            // The path starts from `exam`'s BindingContext, not from the cell's, because the
            // cell's context is the row item and has no such command; the parameter binding "."
            // then hands that row item to the command.
            arrowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ArrowClickedCommand", source: exam));
            arrowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var dateLabel = new Label {
                MaxLines = 1,
                Style = (Style)FindStaticResource("TitleLabelStyle")
            };
            // The date passes through the date-format converter, while the time beside it is bound
            // as it stands.
            dateLabel.SetBinding(Label.TextProperty, new Binding("ExamDate", converter: (IValueConverter)FindStaticResource("dateTimeFormatConverter")));

            var timeLabel = new Label {
                MaxLines = 1,
                Style = (Style)FindStaticResource("TitleLabelStyle"),
                Margin = new Thickness(5, 0, 0, 0)
            };
            timeLabel.SetBinding(Label.TextProperty, new Binding("ExamTime"));

            var dateTimeLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = { dateLabel, timeLabel }
            };
            Grid.SetRow(dateTimeLayout, 0);
            Grid.SetColumn(dateTimeLayout, 0);

            var curriculumLabel = new Label {
                Style = (Style)FindStaticResource("DescriptionLabelStyle")
            };
            curriculumLabel.SetBinding(Label.TextProperty, new Binding("CurriculumName"));

            var curriculumShortLabel = new Label {
                Margin = new Thickness(5, 0, 0, 0),
                Style = (Style)FindStaticResource("DescriptionLabelStyle")
            };
            // The string format wraps the short name in brackets, so a short name of "ALG" shows
            // as "[ALG]".
            curriculumShortLabel.SetBinding(Label.TextProperty, new Binding("CurriculumShortName", stringFormat: "[{0}]"));

            var electiveLabel = new Label {
                Text = "Elective",
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Color.Red,
                Style = (Style)FindStaticResource("DescriptionLabelStyle")
            };
            // The text is fixed, and only the label's visibility follows IsElective.
            electiveLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsElective"));

            var curriculumLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = { curriculumLabel, curriculumShortLabel, electiveLabel }
            };
            Grid.SetRow(curriculumLayout, 1);
            Grid.SetColumn(curriculumLayout, 0);

            var arrowImage = new CachedImage {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 1.5
            };
            arrowImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ArrowImageSourceVisibility"));
            Grid.SetRow(arrowImage, 0);
            Grid.SetColumn(arrowImage, 1);
            // Spanning both rows of column 1 keeps the arrow centred against both the date line
            // and the curriculum line.
            Grid.SetRowSpan(arrowImage, 2);
            arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));

            // The star widths split the space left after column spacing 4:1 between the text and
            // the arrow column, so 250 units of it give 200 to the text and 50 to the arrow.
            var headerGrid = new Grid {
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) }
                }
            };
            // Row and column were already set on each child through the attached Grid properties,
            // so a plain Add places them.
            headerGrid.Children.Add(dateTimeLayout);
            headerGrid.Children.Add(curriculumLayout);
            headerGrid.Children.Add(arrowImage);

            var headerFrame = new Frame {
                CornerRadius = 5,
                BackgroundColor = Color.White,
                HasShadow = false,
                Padding = new Thickness(10),
                BorderColor = (Color)FindStaticResource("BorderColor"),
                IsClippedToBounds = true,
                Content = headerGrid
            };
            // The recognizer sits on the whole header frame, so a tap anywhere in the header fires
            // the command, not only a tap on the arrow.
            headerFrame.GestureRecognizers.Add(arrowTap);

            var requirementsLabel = new HtmlLabel {
                VerticalOptions = LayoutOptions.StartAndExpand,
                TextColor = (Color)FindStaticResource("TextColor"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            requirementsLabel.SetBinding(Label.TextProperty, new Binding("ExamRequirements"));
            // Visibility comes from the same ExamRequirements value through the VisiblityConverter
            // resource, so the label's text and whether it shows stay in step.
            requirementsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExamRequirements", converter: (IValueConverter)FindStaticResource("VisiblityConverter")));

            // Each attachment row is built by LoadDataTemplate, and this caching strategy reuses
            // cells for items that share a template.
            var filesListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate) {
                HasUnevenRows = true,
                BackgroundColor = (Color)FindStaticResource("ListViewBackgroundColor"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            // ListView's SelectedItem binds two-way by default, so tapping an attachment writes it
            // to SelectedAttachment.
            filesListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedAttachment"));
            filesListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("AttachmentsArray"));
            // The list's own scrolling is hidden inside a ScrollView, so its height comes from
            // ListViewHeight on the row item rather than from its contents.
            filesListView.SetBinding(VisualElement.HeightRequestProperty, new Binding("ListViewHeight"));

            var detailsLayout = new StackLayout {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children = { requirementsLabel, filesListView }
            };

            var scrollview = new ScrollView {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Orientation = ScrollOrientation.Vertical,
                Content = detailsLayout
            };

            var detailsFrame = new Frame {
                HasShadow = false,
                Padding = new Thickness(10),
                Content = scrollview
            };
            // Showing or hiding the whole details section depends only on DetailsVisibility.
            detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("DetailsVisibility"));

            var cellLayout = new StackLayout {
                Padding = new Thickness(2, 8, 10, 2),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { headerFrame, detailsFrame }
            };

            // Each call returns a new cell with its own controls, so no views are shared between
            // rows.
            return new ViewCell { View = cellLayout };
        }

        /// <summary>
        /// Keys in the page's own dictionary take precedence over application keys of the same
        /// name. A key found in neither dictionary throws from the application dictionary's
        /// indexer. A value of the wrong type throws at the caller's cast.
        /// </summary>
        private object FindStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
