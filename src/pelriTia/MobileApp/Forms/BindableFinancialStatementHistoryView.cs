using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableFinancialStatementHistoryView : BindableViewBase
    {
    }
}
