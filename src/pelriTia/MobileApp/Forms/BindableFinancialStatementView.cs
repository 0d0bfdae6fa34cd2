using System.Collections.Generic;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableFinancialStatementView : BindableViewBase
    {
        List<BindableFinancialStatementHistoryView> _statementList;
        public List<BindableFinancialStatementHistoryView> StatementList
        {
            get => _statementList;
            set => this.RaiseAndSetIfChanged(ref _statementList, value);
        }
    }
}
