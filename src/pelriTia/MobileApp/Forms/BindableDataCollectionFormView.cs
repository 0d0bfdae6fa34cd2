using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableDataCollectionFormView : BindableViewBase
    {
    }
}
