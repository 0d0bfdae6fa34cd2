using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableDataCollectionFieldsView : BindableViewBase
    {
    }
}
