/*
 * An id and display-name pair for a resources pick list; each setter raises the change events only
 * when the new value differs from the stored one.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourcesPickListItem : BindableViewBase
    {
        string _itemId;
        public string ItemId
        {
            get => _itemId;
            set => this.RaiseAndSetIfChanged(ref _itemId, value);
        }

        string _itemName;
        public string ItemName
        {
            get => _itemName;
            set => this.RaiseAndSetIfChanged(ref _itemName, value);
        }
    }
}
