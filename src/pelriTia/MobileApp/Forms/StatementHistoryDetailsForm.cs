using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>View model for the details of a receipt chosen in the statement history.</summary>
    public class StatementHistoryDetailsForm : ViewModelBase
    {
        private BindableFinancialStatementHistoryView _selectedHistoryStmt;

        public BindableFinancialStatementHistoryView SelectedHistoryStmt
        {
            get { return _selectedHistoryStmt; }
            set { this.RaiseAndSetIfChanged(ref _selectedHistoryStmt, value); }
        }
    }
}
