using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>
    /// The pieces that InitializeComponent (FinancialStatusPage.Layout.cs) names and that its
    /// XAML would make: the page's x:Name field, and the row template loaders, which build the
    /// statement and receipt rows with the page's CreateFinancialStatementTemplate and
    /// CreateHistoryStatementCell.
    /// </summary>
    public partial class FinancialStatusPage : ContentPageBase<FinancialStatusForm>
    {
        private FinancialStatusPage financialStatusPage;

        private class StatementTemplate
        {
            public FinancialStatusPage root;
            public object[] parentValues;

            public object LoadDataTemplate() => root.CreateFinancialStatementTemplate().CreateContent();
        }

        private class StatementHistoryTemplate
        {
            public FinancialStatusPage root;
            public object[] parentValues;

            public object LoadDataTemplate() => root.CreateHistoryStatementCell();
        }
    }
}
