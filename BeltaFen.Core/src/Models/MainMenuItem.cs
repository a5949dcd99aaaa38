using System;
using System.ComponentModel;
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models
{
    /// <summary>
    /// One entry of the side menu, as MenuItemTemplate shows it: a glyph, a text and a badge count
    /// (shown when above zero). ViewModelType is the page it opens, if any.
    /// </summary>
    public class MainMenuItem : INotifyPropertyChanged
    {
        private int _count;

        public event PropertyChangedEventHandler PropertyChanged;

        public MenuItemType MenuItemType { get; set; }

        public string Icon { get; set; }

        public string MenuText { get; set; }

        public Type ViewModelType { get; set; }

        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            }
        }
    }
}
