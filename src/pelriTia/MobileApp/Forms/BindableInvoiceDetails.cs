using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableInvoiceDetails : BindableViewBase
    {
    }
}
