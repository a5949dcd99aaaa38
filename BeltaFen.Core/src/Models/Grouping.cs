/*
 * An observable collection tagged with a key, for grouped lists; the items are copied in when it
 * is constructed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BeltaFen.Core.Models
{
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public TKey Key { get; }

        public Grouping(TKey key, IEnumerable<TItem> items) : base(items)
        {
            Key = key;
        }
    }
}
