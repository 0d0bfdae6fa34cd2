/*
 * Shows a list of statement lines and opens a details page when a line is tapped. The constructor
 * builds the list's row template in code. Each row is a three-column grid of labels bound to the
 * item's date, type name and amount, wrapped in a rounded frame. Once a view model is bound, taps
 * on rows with a transaction id create a CampusKeyDetailsForm carrying that line and push the
 * CampusKeyDetails page through the app's navigation service.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Xml.Serialization;
using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.CustomRenderers;
using pelriTia.MobileApp.PageModels;
using System.Reactive.Linq;
using ReactiveUI.XamForms;

namespace pelriTia.MobileApp.Views
{
    public partial class CampusKey : ContentPageBase<CampusKeyForm>
    {
        public CampusKey()
        {
            InitializeComponent();
            // This runs after InitializeComponent so that beamListView already exists when its
            // template is assigned.
            beamListView.ItemTemplate = CreateStatementLineTemplate();
        }

        protected override void ViewModelBound(CampusKeyForm viewModel)
        {
            // The Where filter passes only taps whose item is a StatementLineItem, so the cast
            // below does not produce null.
            beamListView.Events().ItemTapped.Where(i => i?.Item is StatementLineItem).Subscribe(async tappedItem =>
            {
                if (tappedItem != null)
                {
                    var selectedStatementLine = tappedItem.Item as StatementLineItem;

                    // A line without a transaction id has no details to show, so the tap is
                    // ignored and the row's selection is left as it is.
                    if (selectedStatementLine.TransactionId == null) return;

                    // Clearing the selection removes the row highlight before the details page is
                    // pushed.
                    beamListView.SelectedItem = null;
                    var pageModel = new CampusKeyDetailsForm();
                    pageModel.StatementLine = selectedStatementLine;
                    await App.NavigationService.PushAsync(nameof(CampusKeyDetails), pageModel);
                }
            });
        }

        private DataTemplate CreateStatementLineTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own
            // grid, labels and frame.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(5),
                    BackgroundColor = Color.White
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // All three columns are star-sized, so they share the width equally. For example,
                // a 300-unit-wide grid gives about 100 units per column, minus padding.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var dateLabel = CreateStatementLabel("TransactionDateFormatted", TextAlignment.Start);
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 0);
                grid.Children.Add(dateLabel);

                var typeLabel = CreateStatementLabel("CashlessTransactionTypeName", TextAlignment.Center);
                Grid.SetRow(typeLabel, 0);
                Grid.SetColumn(typeLabel, 1);
                grid.Children.Add(typeLabel);

                var amountLabel = CreateStatementLabel("Amount", TextAlignment.End);
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 2);
                grid.Children.Add(amountLabel);

                var frame = new Frame
                {
                    Padding = new Thickness(0),
                    HasShadow = false,
                    Margin = new Thickness(5),
                    CornerRadius = 5f,
                    Content = grid
                };

                return new ViewCell { View = frame };
            });
        }

        private Label CreateStatementLabel(string bindingPath, TextAlignment horizontalAlignment)
        {
            var label = new Label
            {
                Style = GetDescriptionLabelStyle(),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = horizontalAlignment,
                Margin = new Thickness(0, 5, 0, 5)
            };
            // The path is resolved against the cell's binding context, which is the row's item.
            label.SetBinding(Label.TextProperty, bindingPath);
            return label;
        }

        private Style GetDescriptionLabelStyle()
        {
            // Page resources are checked before application resources. A value under this key that
            // is not a Style becomes null, and the label then keeps its default look.
            if (Resources != null && Resources.TryGetValue("DescriptionLabelStyle", out var pageStyle))
                return pageStyle as Style;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("DescriptionLabelStyle", out var appStyle))
                return appStyle as Style;

            return null;
        }
    }
}
