using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class FinancialStatementView
    {
        public List<FinancialStatementHistoryView> StatementList { get; set; }
    }
}
