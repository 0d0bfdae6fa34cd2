/*
 * Builds a page whose view model is a FinancialStatusForm, and builds in code the list cell
 * template for its financial statement entries. Each cell stacks two frames: a tappable header
 * with the statement date and an arrow image, and a details frame with document number,
 * description, credit and debit. The template's bindings use bare property names, so they resolve
 * against whichever item each cell displays. Styles, colours and the converter come through
 * FindResource, and both frames get their grid from CreateStatementGrid so their three columns
 * line up.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using FFImageLoading.Forms;
using ReactiveUI;
using ReactiveUI.XamForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    public partial class FinancialStatusPage : ContentPageBase<FinancialStatusForm>
    {
        public FinancialStatusPage()
        {
            // This loads the page's XAML, which fills the page-level Resources that FindResource
            // checks first.
            InitializeComponent();

            // One form instance serves as both binding source and ViewModel, and it gets this
            // page's Navigation; the `as` cast leaves App null if the running application is not
            // an App.
            BindingContext = ViewModel = new FinancialStatusForm { Navigation = this.Navigation, App = App.Current as App };

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// The page dictionary wins over the application one. A key missing from both makes the
        /// application indexer throw rather than return null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateFinancialStatementTemplate()
        {
            // The factory runs once for each cell the list creates, so each cell gets its own
            // resource lookups, views and tap recognizer.
            return new DataTemplate(() =>
            {
                // A resource of another type makes these casts throw; Color is a struct, so only a
                // boxed Color unboxes.
                var visibilityConverter = (IValueConverter)FindResource("VisiblityConverter");
                var borderColor = (Color)FindResource("BorderColor");
                var titleLabelStyle = (Style)FindResource("TitleLabelStyle");
                var descriptionLabelStyle = (Style)FindResource("DescriptionLabelStyle");

                // Header: statement date and expand arrow
                var dateLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    Style = titleLabelStyle
                };
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 0);
                // The date label and the header frame use the same converter on the same value, so
                // when it hides the date it hides the whole header.
                dateLabel.SetBinding(VisualElement.IsVisibleProperty, "FormattedFinancialStatementDate", converter: visibilityConverter);
                dateLabel.SetBinding(Label.TextProperty, "FormattedFinancialStatementDate");

                var arrowImage = new CachedImage
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    Scale = 1.5
                };
                Grid.SetRow(arrowImage, 0);
                // The arrow sits in column 2, the same 0.2 share that holds the debit amount in
                // the details grid.
                Grid.SetColumn(arrowImage, 2);
                arrowImage.SetBinding(CachedImage.SourceProperty, "ArrowImageSource");

                var headerGrid = CreateStatementGrid();
                headerGrid.Children.Add(dateLabel);
                headerGrid.Children.Add(arrowImage);

                var headerFrame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Padding = new Thickness(10),
                    BorderColor = borderColor,
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    Content = headerGrid
                };
                headerFrame.SetBinding(VisualElement.IsVisibleProperty, "FormattedFinancialStatementDate", converter: visibilityConverter);
                var tapGestureRecognizer = new TapGestureRecognizer();
                // Each tap opens or closes the tapped entry (the form's ExpandCollapseClicked); the
                // handler is wired per cell as cells are built.
                tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
                headerFrame.GestureRecognizers.Add(tapGestureRecognizer);

                // Details: document number, description, credit and debit
                var documentNumberLabel = new Label { Style = descriptionLabelStyle };
                Grid.SetRow(documentNumberLabel, 1);
                Grid.SetColumn(documentNumberLabel, 0);
                documentNumberLabel.SetBinding(Label.TextProperty, "DocumentNumber", stringFormat: "Doc # : {0}");

                var descriptionLabel = new Label { Style = descriptionLabelStyle };
                Grid.SetRow(descriptionLabel, 2);
                Grid.SetColumn(descriptionLabel, 0);
                descriptionLabel.SetBinding(Label.TextProperty, "Description");

                var creditLabel = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = descriptionLabelStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                // Spanning rows 0 to 2 centres the credit amount beside the document number and
                // description rows.
                Grid.SetRow(creditLabel, 0);
                Grid.SetColumn(creditLabel, 1);
                Grid.SetRowSpan(creditLabel, 3);
                creditLabel.SetBinding(Label.TextProperty, "CreditAmount");

                var debitLabel = new Label
                {
                    Style = descriptionLabelStyle,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                Grid.SetRow(debitLabel, 0);
                Grid.SetColumn(debitLabel, 2);
                // Debit takes the same span as credit, in the last column, under the header's
                // arrow.
                Grid.SetRowSpan(debitLabel, 3);
                debitLabel.SetBinding(Label.TextProperty, "DebitAmount");

                var detailsGrid = CreateStatementGrid();
                detailsGrid.Children.Add(documentNumberLabel);
                detailsGrid.Children.Add(descriptionLabel);
                detailsGrid.Children.Add(creditLabel);
                detailsGrid.Children.Add(debitLabel);

                // The negative top margin shrinks the gap the StackLayout leaves between header
                // and details by 5 units.
                var detailsFrame = new Frame
                {
                    CornerRadius = 5f,
                    HasShadow = false,
                    Margin = new Thickness(0, -5, 0, 0),
                    Padding = new Thickness(10),
                    BorderColor = borderColor,
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    Content = detailsGrid
                };
                // Visibility binds to the item's DetailsVisibility, which the tap handler flips.
                detailsFrame.SetBinding(VisualElement.IsVisibleProperty, "DetailsVisibility");

                var stackLayout = new StackLayout { Padding = new Thickness(10, 5, 10, 5) };
                stackLayout.Children.Add(headerFrame);
                stackLayout.Children.Add(detailsFrame);

                // The stack becomes the cell's single view, with 10 units of padding on the left
                // and right and 5 on the top and bottom.
                return new ViewCell { View = stackLayout };
            });
        }

        /// <summary>
        /// Header and details grids share this shape: three auto-height rows, with columns split
        /// 0.6/0.2/0.2 of the width left after column spacing. For example, 300 units left give
        /// 180, 60 and 60.
        /// </summary>
        private static Grid CreateStatementGrid()
        {
            return new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) }
                }
            };
        }
    }
}
