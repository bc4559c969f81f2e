/*
 * A list that also carries a fixed key, filled once from the given items when constructed, plus a
 * settable display name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CCforPathfinder.Tables
{
    public class Grouping<K,T> :ObservableCollection<T>
    {
        public K Key { get; private set; }
        public string Name { get; set; }
        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
