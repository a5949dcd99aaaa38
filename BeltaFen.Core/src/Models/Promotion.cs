/*
 * Holds a promotion's code, name, extended description and optional expiry, plus an IsExpanded
 * flag. Only IsExpanded raises PropertyChanged, so bindings to the other properties do not refresh
 * when they change.
 */
using System;
using System.ComponentModel;

namespace BeltaFen.Core.Models
{
    public class Promotion : INotifyPropertyChanged
    {
        private bool _isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Code { get; set; }

        public string Name { get; set; }

        public string DescriptionExtended { get; set; }

        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Whether the list shows the description; changes are raised to the cell.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                // Raised on every set, even when the value is unchanged.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }
    }
}
