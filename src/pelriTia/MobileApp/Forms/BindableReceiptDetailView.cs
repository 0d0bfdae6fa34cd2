using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableReceiptDetailView : BindableViewBase
    {
    }
}
