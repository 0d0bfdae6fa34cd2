using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// One group of a grouped list: its key, the item that heads it, and its items.
    /// </summary>
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public TKey Key { get; }
        public TItem ParentItem { get; }

        public Grouping(TKey key, TItem parentItem, IEnumerable<TItem> items) : base(items)
        {
            Key = key;
            ParentItem = parentItem;
        }

        /// <summary>The group header's title.</summary>
        public string DateString => Key?.ToString();
        public int AgendaCount => Count;
    }
}
