/*
 * An observable collection with a title and a short name for grouped lists. It starts empty, and
 * items are added afterwards.
 */
using System.Collections.ObjectModel;

namespace BeltaFen.Core.Models
{
    public class ListViewGrouping<T> : ObservableCollection<T>
    {
        public string Title { get; }

        public string ShortName { get; }

        public ListViewGrouping(string title, string shortName)
        {
            Title = title;
            ShortName = shortName;
        }
    }
}
