/*
 * Builds a Xamarin.Forms DataTemplate that shows one vaccination record as a bordered card inside
 * a list cell. CreateVaccinationDataTemplate lays out a five-row, two-column grid of labels. Each
 * label pairs a fixed title span with a span that CreateBindingSpan binds to a property of the
 * cell's item. Styles, the border colour and the converters are read from
 * Application.Current.Resources each time a cell is built, so those keys must exist by then. Row 4
 * holds two stacked labels whose visibility is bound to Comments through two different converters,
 * which decide whether the comment text or a fixed placeholder appears.
 */
using pelriTia.MobileApp.Forms.UserModules.Medical;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.Medical;

public partial class MedicalPage : ContentPageBase<MedicalForm>
{

    /// <summary>
    /// The factory lambda runs again for every cell the list creates, so each cell gets its own
    /// view tree and its own resource lookups; a missing resource key fails at that point, not when
    /// the page loads.
    /// </summary>
    private static DataTemplate CreateVaccinationDataTemplate()
    {
        DataTemplate loadDataTemplate = new DataTemplate(() =>
        {
            // The outer grid only wraps the frame, so the frame's margin can space the cards apart
            // inside the cell.
            var mainGrid = new Grid();

            // IsClippedToBounds keeps the content inside the 5-unit rounded corners, and a top
            // margin of 5 with a bottom margin of 0 leaves a 5-unit gap between consecutive cards.
            var mainFrame = new Frame
            {
                CornerRadius = 5,
                HasShadow = false,
                BorderColor = (Color)Application.Current.Resources["BorderColor"],
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                Margin = new Thickness(10, 5, 10, 0),
                Padding = 10
            };

            var parentGrid = new Grid
            {
                RowSpacing = 5
            };

            // Grid Definitions
            parentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Row 0 (Vaccination Period)
            parentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Row 1 (Vaccines, Dosage)
            parentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Row 2 (Due On, Given On)
            parentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Row 3 (Is Exempted)
            parentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Row 4 (Comments)

            // The two 0.5-star columns share the width equally, so a 300-unit inner width gives
            // 150 units to each half-width label in rows 1 and 2.
            parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            // 1️⃣ Row 0: Vaccination Period (Full Width)
            var vaccinationPeriodLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Vaccination Period : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("VaccinationPeriodName", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            // Row and column default to 0, so SetColumn here only restates the default; the span
            // of 2 gives the period name the full card width.
            parentGrid.Children.Add(vaccinationPeriodLabel);
            Grid.SetRow(vaccinationPeriodLabel, 0);
            Grid.SetColumnSpan(vaccinationPeriodLabel, 2);
            Grid.SetColumn(vaccinationPeriodLabel, 0);

            // 2️⃣ Row 1: Vaccines & Dosage (Half Width)
            var vaccinesLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Vaccines : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("VaccineName", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            parentGrid.Children.Add(vaccinesLabel);
            Grid.SetRow(vaccinesLabel, 1);
            Grid.SetColumn(vaccinesLabel, 0);

            var dosageLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Dosage : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("Dosage", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            // Dosage sits beside Vaccines in the right column of the same row.
            parentGrid.Children.Add(dosageLabel);
            Grid.SetRow(dosageLabel, 1);
            Grid.SetColumn(dosageLabel, 1);

            // 3️⃣ Row 2: Due On & Given On (Half Width)
            var dueOnLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Due On : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("DueDate", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            parentGrid.Children.Add(dueOnLabel);
            Grid.SetRow(dueOnLabel, 2);
            Grid.SetColumn(dueOnLabel, 0);

            var givenOnLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Given On : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("VaccinationDate", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            parentGrid.Children.Add(givenOnLabel);
            Grid.SetRow(givenOnLabel, 2);
            Grid.SetColumn(givenOnLabel, 1);

            // 4️⃣ Row 3: Is Exempted (Full Width)
            var isExemptedLabel = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Is Exempted : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("IsExempted", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
                }
            };

            parentGrid.Children.Add(isExemptedLabel);
            Grid.SetRow(isExemptedLabel, 3);
            Grid.SetColumnSpan(isExemptedLabel, 2); 
            Grid.SetColumn(isExemptedLabel, 0);

            var commentLabel = new Label
            {
                Style = (Style)Application.Current.Resources["TitleLabelStyle"]
            };

            // Visibility follows the value of Comments as mapped by the converter, so the label's
            // IsVisible changes when the bound item's Comments changes.
            commentLabel.SetBinding(Label.IsVisibleProperty, new Binding("Comments", converter: (IValueConverter)Application.Current.Resources["VisibilityConverter"]));
            // The row for this label is set only after it is added, further down; until then it
            // defaults to row 0.
            Grid.SetColumn(commentLabel, 0);

            commentLabel.FormattedText = new FormattedString
            {
                Spans =
    {
        new Span { Text = "Comment : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        CreateBindingSpan("Comments", (Style)Application.Current.Resources["DescriptionLabelStyle"])
    }
            };

            parentGrid.Children.Add(commentLabel);
            Grid.SetRow(commentLabel, 4);
            Grid.SetColumnSpan(commentLabel, 2); // Ensures full width



            // The placeholder shares row 4 and both columns with commentLabel, so the two
            // converters' results decide which of them shows in that row; if both returned
            // visible, the two labels would overlap.
            var noCommentsLabel = new Label
            {
                Style = (Style)Application.Current.Resources["TitleLabelStyle"],
                FormattedText = new FormattedString
                {
                    Spans =
    {
        new Span { Text = "Comment : ", Style = (Style)Application.Current.Resources["TitleLabelStyle"] },
        new Span { Text = "No comments available", Style = (Style)Application.Current.Resources["DescriptionLabelStyle"] }
    }
                }
            };

            // The binding uses the key exactly as spelled here, so it must match that key in the
            // resource dictionary.
            noCommentsLabel.SetBinding(Label.IsVisibleProperty, new Binding("Comments", converter: (IValueConverter)Application.Current.Resources["ReverseVisiblityConverter"]));
            Grid.SetColumn(noCommentsLabel, 0);

            parentGrid.Children.Add(noCommentsLabel);
            Grid.SetRow(noCommentsLabel, 4);
            Grid.SetColumnSpan(noCommentsLabel, 2);

            // Add parentGrid to Frame
            mainFrame.Content = parentGrid;
            mainGrid.Children.Add(mainFrame);

            // Wrapping the grid in a ViewCell gives the template the cell type that list controls
            // expect.
            return new ViewCell { View = mainGrid };
        });

        return loadDataTemplate;
    }

    /// <summary>
    /// A binding with only a path resolves against the span's inherited binding context, the list
    /// item, and has no converter or format. A date or boolean property therefore appears in its
    /// default text form, such as True or False for IsExempted.
    /// </summary>
    private static Span CreateBindingSpan(string path, Style style)
    {
        var span = new Span { Style = style };
        span.SetBinding(Span.TextProperty, new Binding(path));
        return span;
    }

}
