/*
 * Copies a sequence into a new ObservableCollection in order; later changes to the source are not
 * reflected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BeltaFen.Core.Extensions
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
