/*
 * Builds the row template for the daily marks list: each row is a grid showing an element's name
 * with its mark range, its result and an optional effort result. Row values come from bindings to
 * each list item. Converters are read from the page's own Resources, and effort visibility comes
 * from the page's view model. The constructor loads the XAML components before building the
 * template.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;
using System.Reactive.Linq;
using ReactiveUI.XamForms;
using ReactiveUI;

namespace pelriTia.MobileApp.Views
{
    public partial class DailyMarksPage : ContentPageBase<DailyMarksForm>
    {
        public DailyMarksPage()
        {
            InitializeComponent();
            LoadDataTemplate();
        }

        /// <summary>
        /// Returns a DataTemplate whose factory builds a fresh ViewCell each time it runs, so the
        /// grid, spans, triggers and bindings are created per cell and each row binds to its own
        /// item.
        /// </summary>
        public object LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
                // Column 0 is a fixed 15-unit gutter that no child uses. The Auto column 3 takes
                // what the effort label needs, and columns 1 and 2 share the rest in a 55:15
                // ratio.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.55, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
               
                var labelModel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
                // LevelNo sets both the left margin and the text colour through converters looked
                // up in the page's Resources, so rows at deeper levels can be indented and tinted
                // differently.
                labelModel.SetBinding(View.MarginProperty, new Binding("LevelNo", converter: Resources["LevelNoToIntendConverter"] as IValueConverter));
                labelModel.Style = AppResource<Style>("DescriptionLabelStyle");
                labelModel.SetBinding(Label.TextColorProperty, new Binding("LevelNo", converter: Resources["LevelNoToColorConverter"] as IValueConverter));
                // The spans combine into "ElementName ( LowerBound - HigherBound )", for example
                // "Maths ( 0 - 100 )". The separators are literal text, and the three values are
                // bound.
                var StdnName = new Span();
                StdnName.SetBinding(Span.TextProperty, new Binding("ElementName"));
                var space1 = new Span { Text = " ( " };
                var MarksName = new Span();
                MarksName.SetBinding(Span.TextProperty, new Binding("ElementPropertiesModel.LowerBound"));
                var space2 = new Span { Text = " - " };
                var WeightageName = new Span();
                WeightageName.SetBinding(Span.TextProperty, new Binding("ElementPropertiesModel.HigherBound"));
                var space3 = new Span { Text = " )" };
                var formattext = new FormattedString();
                formattext.Spans.Add(StdnName);
                formattext.Spans.Add(space1);
                formattext.Spans.Add(MarksName);
                formattext.Spans.Add(space2);
                formattext.Spans.Add(WeightageName);
                formattext.Spans.Add(space3);
                labelModel.FormattedText = formattext;
                grid.Children.Add(labelModel, 1, 0);

                var label = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Style = AppResource<Style>("DescriptionLabelStyle") };
                // Two triggers on the same flag choose the text. A text-box entry shows the
                // numeric result to two decimals (7.5 becomes "7.50"), and otherwise the letter
                // grade is shown. If neither value matches, no text is set.
                label.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("MarksEntryModel.UseTextBox"),
                    Value = "True",
                    Setters = { new Setter { Property = Label.TextProperty, Value = new Binding("ResultModel.Result", stringFormat: "{0:F2}") } }
                });
                label.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("MarksEntryModel.UseTextBox"),
                    Value = "False",
                    Setters = { new Setter { Property = Label.TextProperty, Value = new Binding("ResultModel.Letter") } }
                });
                grid.Children.Add(label, 2, 0);
               
                var gpaEnteredLabel = new Label { Margin = new Thickness(0, 0, 10, 0), HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
                // The binding source is the page, so visibility follows the page view model's
                // IsEffortVisible rather than the row item, and the column shows or hides for
                // every row together.
                gpaEnteredLabel.SetBinding(View.IsVisibleProperty, new Binding("BindingContext.IsEffortVisible", source: this));
                gpaEnteredLabel.SetBinding(Label.TextProperty, new Binding("EffortsResultModel.Result"));
                gpaEnteredLabel.Style = AppResource<Style>("DescriptionLabelStyle");
                grid.Children.Add(gpaEnteredLabel, 3, 0);
                
                return new ViewCell
                {
                    View = grid
                };
            });
        }
    }
}
