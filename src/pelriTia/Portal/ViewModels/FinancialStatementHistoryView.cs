namespace pelriTia.Portal.ViewModels
{
    public class FinancialStatementHistoryView
    {
    }
}
