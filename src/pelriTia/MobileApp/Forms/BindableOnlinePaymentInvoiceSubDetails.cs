using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableOnlinePaymentInvoiceSubDetails : BindableViewBase
    {
    }
}
