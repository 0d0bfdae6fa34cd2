/*
 * A .NET MAUI content page whose constructor only builds the layout declared in its XAML.
 */
using Microsoft.Maui.Controls;

namespace pelriTia.MobileApp.Views.UserModules.FinancialStatus
{
    public partial class StatementHistoryDetails : ContentPage
    {
        public StatementHistoryDetails()
        {
            // Named XAML elements stay null until this call has run.
            InitializeComponent();
        }
    }
}
